/*
 * Asks the back end, by HTTP POST, for this installation's availability status and its last backup
 * record, and defines the JSON shapes that Json.NET fills from the replies. Both lookups run only
 * after TimeHelper.StartTime has been set. Each signs a timestamp, posts an empty body and takes
 * the data field of a ServerResult envelope. On failure, the status lookup returns an AbleStatus
 * with status 99, while the backup lookup returns null.
 */
using Action;
using CalnoVia.MINEREX.BizLogic;
using Data;
using Education.Base;
using Helper;
using Newtonsoft.Json;
using TorsaRen.Extend;
using System;
namespace View.ClientUI.Class.ServerResult
{
    /// <summary>
    /// 向总后台请求返回的信息
    /// status:99不可用,msg提示文字
    /// </summary>
    public class AbleStatusHelper
    {
        /// <summary>
        /// 向总后台请求可用状态.未获取到服务器时间时返回空
        /// </summary>
        /// <returns></returns>
        public static AbleStatus GetBackLog()
        {
            // A MinValue start time returns null here, not the status-99 object, so callers of
            // GetBackLog must handle both.
            if (TimeHelper.StartTime == DateTime.MinValue)
            {
                ExUI.ShowErrInfo("未获取到服务器时间");
                return null;
            }
            long timestamp = TimeHelper.GetTimeSpan();
            // The machine code is joined onto the URL template before string.Format runs. The
            // timestamp, license id and signature then fill its placeholders, and the same
            // timestamp goes into MakeSign so the signature matches the value sent.
            string result = HttpHelper.HttpPost(string.Format(Function.Constant.GetAbleStatusUrl + MachineCodeHelper.GetMachineCode(), timestamp, AgencyInfo.LicenseId, SignHelper.MakeSign(timestamp)), "", "");
            // An empty or null reply counts as a lost connection and yields status 99, not null.
            if (string.IsNullOrEmpty(result)) return new AbleStatus() { status = 99, msg = "与服务器请求断开，请联系软件供应商" };
            try
            {
                ServerResult<AbleStatus> serverResult = Newtonsoft.Json.JsonConvert.DeserializeObject<ServerResult<AbleStatus>>(result);
                // A reply that parses but lacks a data field, or the JSON literal null, also falls
                // back to status 99.
                if (serverResult != null && serverResult.data != null) return serverResult.data;
                return new AbleStatus() { status = 99, msg = "与服务器请求断开，请联系软件供应商" };
            }
            catch (Exception)
            {
                // Malformed JSON shows the raw reply to the user before the status-99 fallback.
                ExUI.ShowErrInfo("与服务器通讯返回的数据异常,原始数据:" + result);
                return new AbleStatus() { status = 99, msg = "与服务器请求断开，请联系软件供应商" };
            }
        }
    }

    public class ServerBackResult
    {
        public static BackLogWithHash GetBackLog()
        {
            if (TimeHelper.StartTime == DateTime.MinValue)
            {
                ExUI.ShowErrInfo("未获取到服务器时间");
                return null;
            }

            long timestamp = TimeHelper.GetTimeSpan();
            string result = HttpHelper.HttpPost(string.Format(Function.Constant.GetBackLogUrl + MachineCodeHelper.GetMachineCode(), timestamp, AgencyInfo.LicenseId, SignHelper.MakeSign(timestamp)), "", "");
            // Here every failure returns null: no server time, an empty reply, missing data or bad
            // JSON. Null alone does not tell which one occurred.
            if (string.IsNullOrEmpty(result)) return null;
            try
            {
                ServerResult<BackLogWithHash> serverResult = Newtonsoft.Json.JsonConvert.DeserializeObject<ServerResult<BackLogWithHash>>(result);
                if (serverResult != null && serverResult.data != null) return serverResult.data;
                return null;
            }
            catch (Exception)
            {
                ExUI.ShowErrInfo("与服务器通讯返回的数据异常,原始数据:" + result);
                return null;
            }
        }

    }

    /// <summary>
    /// Same envelope shape as ServerResult&lt;T&gt;, but the result code sits under ret instead of
    /// code.
    /// </summary>
    public class ServerResponse<T>
    {
        public int ret { get; set; }
        public string msg { get; set; }
        public T data { get; set; }
    }

    public class BackupResult
    {
        public int code { get; set; }
        public string msg { get; set; }
        public string pushhash { get; set; }
    }

    public class BackLogWithHash
    {
        public int allowpush { get; set; }
        public string pushdate { get; set; }
        public string pushhash { get; set; }
        public string clientname { get; set; }
    }

    public class AbleStatus
    {
        public int status { get; set; }
        public string msg { get; set; }
    }
    public class ServerResult<T>
    {
        public int code { get; set; }
        public string msg { get; set; }
        public T data { get; set; }
    }

    public class ServerVersionHeader
    {
        public ServerVersion release { get; set; }
    }
    public class ServerVersion
    {
        public string version { get; set; }
        public string downloadurl { get; set; }
        public string description { get; set; }
        public long timestamp { get; set; }
    }
}
