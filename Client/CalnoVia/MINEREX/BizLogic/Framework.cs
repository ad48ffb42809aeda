using System;

namespace CalnoVia.MINEREX.BizLogic
{
    /// <summary>
    /// 运行环境
    /// </summary>
    public static class Framework
    {
        /// <summary>
        /// 当前登录系统的用户名
        /// </summary>
        public static string GetUserName()
        {
            return Environment.UserName;
        }
    }
}
