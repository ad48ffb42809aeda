namespace TorsaRen.Properties
{
    internal static class Resources
    {
        /// <summary>
        /// SQL Server连接字符串模板：{0}服务器，{1}数据库，{2}用户名，{3}密码
        /// </summary>
        internal static string Template_DbProviderConnStr_MsSqlServer
        {
            get { return "Data Source={0};Initial Catalog={1};User ID={2};Password={3};Persist Security Info=True"; }
        }
    }
}
