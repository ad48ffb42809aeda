namespace TorsaRen.BizStruts.BizLog
{
    /// <summary>
    /// 写业务日志时记录的用户信息
    /// </summary>
    public interface IUser4Log
    {
        string CustomerId { get; }
        string CustomerKind { get; }
        string CustomerName { get; }

        string UserId { get; }
        string UserKind { get; }
        string UserName { get; }
        string UserLoginId { get; }
    }

    /// <summary>
    /// 通过网络访问的用户，还记录客户端的信息
    /// </summary>
    public interface IUser4LogByNet : IUser4Log
    {
        string ClientApp { get; }
        string ClientIP { get; }
        string ClientHostName { get; }
        string ClientOS { get; }
    }
}
