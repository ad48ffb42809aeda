using System.ComponentModel;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// Outcome of a web service adapter call. ServiceFail covers server-side errors the caller
    /// cannot predict, while AdapterFail covers mismatches in the agreed API.
    /// </summary>
    public enum WSAdapterResultKind
    {
        /// <summary>
        /// 过
        /// </summary>
        [EnumExtension(0)][Description("成功")]Successful = 0,
        /// <summary>
        /// 服务器返回错误, 这在调用API方是不可预知的。比如服务器崩了或公网上去不了服务器
        /// </summary>
        [EnumExtension(1)][Description("服务端失败")]ServiceFail = 1,
        /// <summary>
        /// 适配器返回错误. 基本上是双方API协商开发造成的
        /// </summary>
        [EnumExtension(2)][Description("适配器失败")]AdapterFail = 2
    }
}
