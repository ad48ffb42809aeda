/*
 * Holds the client's shared services and runs the cloud backup round trip for scheduling
 * solutions. WinFmAppInit builds the static services (log, config, pinyin converter, Excel
 * helpers, BizLogic over Access or the configured database) and UserEnv, whose settings the sync
 * methods later read and write. UpdateClientApp stores a data provider and a per-solution reader
 * in static fields. BuildUploadData then picks rows by cTime or mTime against a stored cutoff,
 * wraps them as XML in a temp file and posts that file. RecoveryData stores the same fields plus
 * the target solution id, and BuildSyncData downloads rows per table and passes each to
 * RecoveryDataForAccess, which re-keys it to that id. Each request carries an MD5 sign from
 * MakeSign or MakeSyncSign.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using Data;
using Data.RecoveryData;
using Education.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RecoverySolution = Data.RecoverySolution;
using DbConfig = Data.Restore.DbConfig;
using TorsaRen;
using TorsaRen.DB;
using TorsaRen.Excel;
using TorsaRen.Extend;
using TorsaRen.Framework.Config;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.Log;
using TorsaRen.Hzpy;
using Action;
using System.Collections;
#pragma warning disable 1591

namespace CalnoVia.MINEREX.BizLogic
{
    /// <summary>
    /// Everything here is static, so one set of services and one upload/restore state exists per
    /// process. WinFmAppInit has to run before anything that reads UserEnv or ClientAppConfig,
    /// because both stay null until it assigns them.
    /// </summary>
    public static class VCClientAppCommon
    {
        /// <summary>
        /// Source of the grade, teacher, subject, squad, resource, classroom and area rows for an
        /// upload. It is set by UpdateClientApp or RecoveryData and read by BuildUploadData.
        /// </summary>
        private static DataProviderBaseData _dataProviderBaseData;

        /// <summary>
        /// Reader for the solution-level tables, obtained from the data service for a given id.
        /// BuildUploadData takes every list from it, so it must be assigned before an upload runs.
        /// </summary>
        private static SolutionDataReaderImpl _solutionDataReaderImpl;

        /// <summary>
        /// Cutoff used by GetSyncData: a row is selected only if its chosen timestamp is greater
        /// than this. It is reloaded at the start of each BuildUploadData from the
        /// SyncDataTimeStamp setting, which defaults to 0.
        /// </summary>
        private static long _lastsynctime;
        /// <summary>
        /// True when the SyncDataAutomatic setting is 0. Together with a zero _lastsynctime, it
        /// makes GetSyncData keep every row instead of only the newer ones.
        /// </summary>
        private static bool _isFullBack;

        /// <summary>
        /// Solution id that RecoveryDataForAccess writes into every restored row. RecoveryData sets
        /// it just before BuildSyncData runs, so calling BuildSyncData directly restores into
        /// whatever id an earlier call left here.
        /// </summary>
        private static long _CuurentId;

        public static Dictionary<string, List<object>> dictBack = new Dictionary<string, List<object>>();

        /// <summary>
        /// 配置中公共参数所在的段名.
        /// </summary>
        public const string ConstStrCommon = "Common";

        public const string AppConfigKeyName_Path_DataTemplate = "Path_DataTemplate";

        public const string AppConfigKeyName_Path_SchedulePrintTemplate = "Path_SchedulePrintTemplate";

        public const string AppConfigKeyName_Path_ScheduleOutput = "Path_ScheduleOutput";

        /// <summary>
        /// 数据库连接字符串的配置名.
        /// </summary>
        public const string AppConfigKeyName_DbConnString = "DbConnString";

        /// <summary>
        /// 数据库类型(DbKind)的配置名.
        /// </summary>
        public const string AppConfigKeyName_DbKind = "DbKind";

        /// <summary>
        /// Uses the WinForms file-dialog filter format: the text before the bar is the label shown
        /// to the user, and the text after it lists the matched patterns, separated by semicolons.
        /// </summary>
        public const string ExcelFilter = "Excel文件(*.xls;*.xlsx)|*.xls;*.xlsx";

        /// <summary>
        /// 用户配置(UserEnv.UserConfig)的参数名.
        /// </summary>
        public static class UserConfig_Arg_Keys
        {
            public const string Schedule_Last_Solution_Id = "Schedule_Last_Solution_Id";
        }

        /// <summary>
        /// 获取一个客户端相关的信息.
        /// </summary>
        public static EnClientAppInfo ClientAppInfo { get; private set; }


        /// <summary>
        /// 指示此应用程序是否工作在测试环境.
        /// </summary>
        public static bool IsApplicationTesting { get; set; } = false;
        /// <summary>
        /// 获取当前的配置对象.
        /// </summary>
        public static IConfig ClientAppConfig { get; private set; }

        /// <summary>
        /// 获取日志对象.
        /// </summary>
        public static ISimpleLog ClientAppLog { get; private set; }


        /// <summary>
        /// 获取一个汉字拼音转换对象.
        /// </summary>
        public static IHzPyConvert HzPyConvert { get; private set; }

       

        /// <summary>
        /// 获取一个 BindToExcel 对象. 指示如何将列表绑定到 Excel. 在创建此对象时指定所有目的.
        /// </summary>
        public static IBindToExcel BindToExcel { get; private set; }

        /// <summary>
        /// 获取一个 ExcelImportReport 对象. 导出一个列表到 Excel 时使用.
        /// </summary>
        public static IExcelImportExport ExcelImportExport { get; private set; }

        /// <summary>
        /// 业务逻辑核心.依赖问题.这个类实际反应了业务逻辑.但是依赖了许多RMSolution专用的东西.  
        /// </summary>
        public static BizLogicImpl BizLogic { get; set; }

        /// <summary>
        /// 用户界面布局接口. 这个由业务逻辑创建窗口对象后传入.并且设置窗口停靠其中,之后业务逻辑从这里拿到
        /// </summary>
        public static IUIRoot UIRoot { get; set; }

        /// <summary>
        /// 方案预排名窗口，暂时排除 
        /// </summary>
        public static ISchedulePanel SchedulePanelForm { get; set; }

        public static Form WeightFm { get; set; }

        /// <summary>
        /// 用户环境设置
        /// </summary>
        public static UserEnvironmentImpl UserEnv { get; private set; }

        /// <summary>
        /// 构造XML格式
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <returns></returns>
        internal static string BuildXmlItem<T>(IList<T> list)
        {
            // An empty list yields an empty string rather than an empty XML fragment, so
            // BuildUploadData appends a blank line for tables with nothing to send. A null list
            // throws on Count.
            if (list.Count > 0)
            {
                return XmlHelper.ObjListToXml(list, "Item");
            }
            return string.Empty;
        }

        /// <summary>
        /// Entry point for an upload. The provider and the reader for autoId are stored in the
        /// static fields first, because BuildUploadData takes all its data from them and receives
        /// only autoId as a parameter.
        /// </summary>
        public static void UpdateClientApp(DataProviderBaseData dataProviderBaseData, DataPacketBuilderImpl dataService, long autoId)
        {
            _dataProviderBaseData = dataProviderBaseData;

            _solutionDataReaderImpl = dataService.SolutionDataReaderImpl(autoId);

            // The check runs after the assignments. After a failed call, the static fields
            // therefore hold the null values rather than those of an earlier successful call.
            if (_solutionDataReaderImpl == null || _dataProviderBaseData == null)
            {
                MessageBox.Show("没有服务器方案数据，请连接方案服务器!");
                return;
            }



            // autoId goes on only so ListSolution can receive it; the other lists come from the
            // reader already chosen above.
            BuildUploadData(autoId);

        }

        /// <summary>
        /// Fetches the server's RecoverySolution table. It returns an empty list when the reply is
        /// empty or lacks ResultId "0" and ResultInfo "OK", and returns null when the request or
        /// parsing throws, so callers must handle both outcomes.
        /// </summary>
        public static List<RecoverySolution> GetServerRecoverySolution()
        {
            var timestamp = TimeHelper.GetTime();
            // The sign uses the short MakeSyncSign form, without autoId, over the single table
            // name RecoverySolution, which is also sent as the tableName parameter.
            var url = "http://down.example/api/YOUR_SYNC_API_ID/Api_GetTableDataByName"
                + "?timestamp=" + TimeHelper.GetTime() + "&appuser=" + AgencyInfo.LicenseId
                + "&sign=" + MakeSyncSign("RecoverySolution", timestamp) + "&tableName=RecoverySolution&machinCode=" + MachineCodeHelper.GetMachineCode();
            List<RecoverySolution> list = new List<RecoverySolution>();
            HttpHelper http = new HttpHelper();
            try
            {
                var json = http.Get(url, Encoding.UTF8, 300, "", null, "", null);
                if (!string.IsNullOrEmpty(json))
                {
                    JObject jsonObj = JObject.Parse(json.Trim());
                    // A reply without a ResultId or ResultData member makes the indexer yield null
                    // and the ToString call throw. That lands in the catch below and the method
                    // returns null; JSON that is not an object ends the same way through
                    // JObject.Parse.
                    if (jsonObj != null && jsonObj["ResultId"].ToString() == "0")
                    {
                        if (jsonObj["ResultData"]["ResultInfo"].ToString() == "OK")
                        {
                            // The rows sit under ResultData.ResultData.Item.RecoverySolution, and
                            // that array is deserialized directly into the entity list.
                            var resultInfo = jsonObj["ResultData"]["ResultData"]["Item"]["RecoverySolution"];
                            list = JsonConvert.DeserializeObject<List<RecoverySolution>>(resultInfo.ToString());
                        }
                    }


                }
            }
            catch (Exception exception)
            {
                MessageBox.Show("请求发生错误,无法获取服务器版本信息！");
                return null;
            }
            return list;
        }

        /// <summary>
        /// 获取一个第三方的数据提供的基础数据接口
        /// </summary>
        /// <param name="dataProviderBaseData"></param>
        /// <returns></returns>
        public static bool RecoveryData(DataProviderBaseData dataProviderBaseData, DataPacketBuilderImpl dataService, long autoId, long CurrentId)
        {
            // Prepares a restore into solution CurrentId. The provider is stored and the reader is
            // built for CurrentId rather than autoId; autoId only travels to the server request,
            // where it selects which backup to download.
            _dataProviderBaseData = dataProviderBaseData;

            _solutionDataReaderImpl = dataService.SolutionDataReaderImpl(CurrentId);

            if (_solutionDataReaderImpl == null || _dataProviderBaseData == null)
            {
                MessageBox.Show("没有服务器方案数据，请连接方案服务器!");
                return false;
            }
            // Assigned only after the null check, so a failed call leaves the previous id in
            // place. RecoveryDataForAccess reads this field for every row it stores.
            _CuurentId = CurrentId;

            // The result comes from BuildSyncData: it is true only when at least one table came
            // back with rows and all of them were passed on without an exception.
            return BuildSyncData(autoId, CurrentId);
        }

        /// <summary>
        /// 数据表
        /// </summary>
        /// <param name="jsonText"></param>
        /// <returns></returns>
        public static Dictionary<string, List<Dictionary<string, string>>> TablesDataFromJSON(string jsonText)
        {
            // The expected shape maps each table name to its rows, and each row maps a column name
            // to a string value. BuildSyncData looks tables up by the names from GetSyncTabme.
            return JSONToObject<Dictionary<string, List<Dictionary<string, string>>>>(jsonText);
        }

        /// <summary>
        /// Json数据对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="jsonText"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public static T JSONToObject<T>(string jsonText)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(jsonText);
            }
            catch (Exception ex)
            {
                // Any deserialization error is rethrown as a plain Exception that carries only the
                // original message text. The original exception type and stack trace are not kept
                // as an inner exception.
                throw new Exception("Json解析成对象出错\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// 初始化需同步数据的表
        /// </summary>
        /// <returns></returns>
        public static string GetSyncTabme()
        {

            // The order here is the order in which BuildSyncData restores tables. Every name ends
            // with a comma, so Split(',') on the result yields an extra empty last entry, which
            // matches no table and is skipped. The same string is signed and sent as tableName, so
            // editing it changes the sign as well.
            StringBuilder strDataSb = new StringBuilder();
            strDataSb.Append("EnVCSolution,");
            strDataSb.Append("EnVCSolutionCfg,");
            strDataSb.Append("EnVCSolutionSnapshot2,");
            strDataSb.Append("EnVCGroupOfTchMutex,");
            strDataSb.Append("EnVCGroupOfTchActSumSmooth,");
            strDataSb.Append("EnVCGroupOfRule,");
            strDataSb.Append("EnVCLessonCategory,");
            strDataSb.Append("EnVCGradeLesson,");
            strDataSb.Append("EnVCLesson,");
            strDataSb.Append("EnVCPreSchedule,");
            strDataSb.Append("EnVCEntityTimeAbsRule,");
            strDataSb.Append("EntityLock,");
            strDataSb.Append("EnVCEntityCombTimeAbsRule,");
            strDataSb.Append("EnVCLessonAct,");
            strDataSb.Append("EnVCMeetingAct,");
            strDataSb.Append("EnVCMeeting,");
            strDataSb.Append("EnVCMeetingTeacher,");
            strDataSb.Append("EnVCGroupOfLsnSeries,");
            strDataSb.Append("EnVCGroupOfTchStyle,");
            strDataSb.Append("EnVCGroupOfView,");
            strDataSb.Append("EnVCEntityRelation,");
            return strDataSb.ToString();

        }

        /// <summary>
        /// 获取公告信息URL
        /// </summary>
        /// <param name="clientAppId"></param>
        /// <returns></returns>
        public static string GetPublishInfoUrl(string clientAppId)
        {
            // ReqParam is sent as it stands. The login part appends a timestamp, appuser and a
            // sign computed over the sync table list.
            var queryString = "?ReqTitle=TableData&ReqParam=N2NFE30ACA1945EF8FDBE7F26E600CD543";
            queryString += GetLoginQueryString();
            // The result is a path with its query and no host.
            string apiurl = "/api/YOUR_PUBLISH_API_ID/Api_GetTableDataByName";
            return apiurl + queryString;
        }


        /// <summary>
        /// 取得请求字符串的公用部分.
        /// </summary>
        /// <returns></returns>
        public static String GetLoginQueryString()
        {
            // One timestamp is taken and used both as the timestamp parameter and inside the sign,
            // so the two always agree within this string.
            long timestamp = TimeHelper.GetTime();

            return "?timestamp=" + timestamp +
                   "&appuser=" + AgencyInfo.LicenseId +
                   "&sign=" + MakeSyncSign(GetSyncTabme(), timestamp);
        }

        /// <summary>
        /// 读取服务器备份数据并恢复到当前方案
        /// </summary>
        public static bool BuildSyncData(long aotuId, long CuurentId)
        {
            //获取该方案是否备份
            int restoreflag = UserEnv.UserConfig.ReadInt32("RestoreSolution", "Restore" + CuurentId.ToString(), 0);

            // The RestoreSolution/Restore{id} setting is written as 1 after a successful restore,
            // and any positive value blocks another run for that id. Example: after restoring id
            // 7, Restore7 holds 1, and the next call for id 7 stops here with false.
            if (restoreflag > 0)
            {
                MessageBox.Show("当前方案的备份已经初始化");
                return false;
            }

            long timestamp = TimeHelper.GetTime();
            // The sign covers the table list, the timestamp and autoId through the long
            // MakeSyncSign form. It uses the same timestamp value that is sent in the URL.
            var url = "http://down.example/api/YOUR_SYNC_API_ID/Api_GetTableDataListByName"
                + "?timestamp=" + timestamp + "&appuser=" + AgencyInfo.LicenseId
                + "&autoId=" + aotuId + "&tableName=" + GetSyncTabme()
                + "&sign=" + MakeSyncSign(GetSyncTabme(), timestamp, aotuId) + "&machineCode=" + MachineCodeHelper.GetMachineCode();
            HttpHelper http = new HttpHelper();

            try
            {
                int syncflag = 0;
                var json = http.Get(url, Encoding.UTF8, 300, "", null, "", null);
                if (!string.IsNullOrEmpty(json))
                {
                    JObject jsonObj = JObject.Parse(json.Trim());
                    if (jsonObj != null && jsonObj["ResultId"].ToString() == "0")
                    {
                        if (jsonObj["ResultData"]["ResultInfo"].ToString() == "OK")
                        {
                            //读取数据
                            var tableData = jsonObj["ResultData"]["ResultData"]["Item"];
                            // A reply that reports OK but has no Item node is reported as a
                            // version problem and ends with false.
                            if (tableData == null)
                            {
                                MessageBox.Show("读取失败，请检查版本");
                                return false;
                            }
                            // Parsing errors from TablesDataFromJSON occur before the inner try
                            // below starts. They reach the outer catch and show the generic
                            // request error message.
                            Dictionary<string, List<Dictionary<string, string>>> dict = TablesDataFromJSON(tableData.ToString());

                            // Tables are processed in GetSyncTabme order, not in the order the
                            // server lists them. A table missing from the reply gets null from
                            // TryGetValue and is skipped.
                            string[] tableStr = GetSyncTabme().Split(',');
                            //开始存储处理
                            try
                            {
                                foreach (string table in tableStr)
                                {
                                    List<Dictionary<string, string>> tempData;
                                    dict.TryGetValue(table, out tempData);
                                    if (tempData != null)
                                    {
                                        // An empty table is skipped and does not count toward
                                        // syncflag.
                                        if (tempData.Count == 0)
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            // syncflag counts tables that have at least one row,
                                            // not rows, and it alone decides success below.
                                            syncflag = syncflag + 1;
                                            foreach (Dictionary<string, string> dictionary in tempData)
                                            {
                                                // Each row dictionary is turned back into JSON so
                                                // RecoveryDataForAccess can deserialize it into the
                                                // typed entity for that table. A false return, as
                                                // for a config row without a Key, skips only that
                                                // row, and the loop continues.
                                                string text = JsonConvert.SerializeObject(dictionary);
                                                RecoveryDataForAccess(table, text);
                                            }
                                        }
                                    }

                                }
                                //保存数据
                                if (syncflag>0)
                                {
                                    // Marks this solution id as restored and records when the
                                    // restore happened. The id-specific key is the one the check
                                    // at the top reads on the next call.
                                    UserEnv.UserConfig.WriteInt64("RestoreSolution", "Restore" + CuurentId.ToString(), 1);
                                    UserEnv.UserConfig.WriteInt64("RestoreSolutionDate", "RestoreSolutionDate", TimeHelper.GetTime());
                                    MessageBox.Show("方案数据初始化完成");
                                    return true;
                                }
                                else
                                {
                                    // Reached when every listed table was missing or empty, so
                                    // nothing was passed to RecoveryDataForAccess. The restore
                                    // flag stays unset, which allows another attempt.
                                    MessageBox.Show("导入数据失败，请检查本地数据与服务器数据版本是否匹配");
                                    return false;
                                }                      

                            }
                            catch (Exception ex)
                            {
                                // Errors raised while storing rows are appended to a per-day file
                                // named by the yyyy-MM-dd pattern under Log in the program folder,
                                // with the message and stack trace. The folder is created if it is
                                // missing.
                                string fileName = AppDomain.CurrentDomain.BaseDirectory + @"Log\" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt";
                                FileInfo f = new FileInfo(fileName);
                                if (!f.Directory.Exists) f.Directory.Create();
                                using (StreamWriter writer = new StreamWriter(fileName, true, Encoding.UTF8))
                                {
                                    writer.WriteLine(ex.Message);
                                    writer.WriteLine(ex.StackTrace);
                                    writer.Close();
                                    writer.Dispose();
                                }
                                // Nothing here undoes rows that were already passed on before the
                                // failure, and the restore flag stays unset.
                                MessageBox.Show("备份数据初始化失败");
                                return false;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Request and parse failures only show a message. Every path that does not reach
                // the success branch returns false.
                MessageBox.Show("请求发生错误,无法获取服务器版本信息！");
            }
            return false;
        }

        /// <summary>
        /// 上传数据
        /// </summary>
        public static void BuildUploadData(long autoId)
        {
            // 再读一次数据.
            IList<EnVCSolutionSnapshot> listSolutionSnapshot
                = _solutionDataReaderImpl.ListEnVCSolutionSnapshot();

            // All solution tables are read fresh from _solutionDataReaderImpl on each call, so the
            // upload reflects the reader that UpdateClientApp set. Of these calls, only
            // ListSolution receives autoId.
            IList<EnVCGroupOfTchMutex> listGroupOfTchMutex =
                    _solutionDataReaderImpl.ListGroupOfTchMutex();

            IList<EnVCGroupOfTchActSumSmooth> listGroupOfTchActSumSmooth =
                    _solutionDataReaderImpl.ListGroupOfTchActSumSmooth();

            IList<EnVCGroupOfRule> listGroupOfRule =
                  _solutionDataReaderImpl.ListGroupOfRule();

            IList<EnVCLessonCategory> listLessonCategory =
                    _solutionDataReaderImpl.ListLessonCategory();

            IList<EnVCGradeLesson> listGradeLesson =
                    _solutionDataReaderImpl.ListGradeLesson();

            IList<EnVCLesson> listLesson =
                    _solutionDataReaderImpl.ListLesson();

            IList<EnVCPreSchedule> listPreSchedule =
                    _solutionDataReaderImpl.ListPreSchedule();

            IList<EnVCEntityTimeAbsRule> listEntityTimeAbsRule =
                  _solutionDataReaderImpl.ListEntityTimeAbsRule();

            IList<EntityLock> listEntityLock =
                    _solutionDataReaderImpl.ListEntityLock();

            IList<EnVCMeetingAct> listMeetingAct =
                    _solutionDataReaderImpl.ListMeetingAct();

            IList<EnVCMeetingTeacher> listMeetingTeacher =
                    _solutionDataReaderImpl.ListMeetingTeacher();

            IList<EnVCGroupOfLsnSeries> listGroupOfLsnSeries =
                     _solutionDataReaderImpl.LisGroupOfLsnSeries();

            IList<EnVCGroupOfTchStyle> listGroupOfTchStyle =
                   _solutionDataReaderImpl.ListGroupOfTchStyle();

            IList<EnVCGroupOfView> listGroupOfView =
                   _solutionDataReaderImpl.ListGroupOfView();

            IList<EnVCEntityRelation> listEntityRelation =
                   _solutionDataReaderImpl.ListEntityRelation();

            IList<EnVCSolution> listSolution =
                    _solutionDataReaderImpl.ListSolution(autoId);

            IList<EnVCSolutionCfg> listSolutionCfg =
                    _solutionDataReaderImpl.ListSolutionCfg();

            IList<EnVCEntityCombTimeAbsRule> listEntityCombTimeAbsRule =
                    _solutionDataReaderImpl.ListEntityCombTimeAbsRule();

            IList<EnVCLessonAct> listLessonAct =
                    _solutionDataReaderImpl.ListLessonAct();

            IList<EnVCMeeting> listMeeting =
                    _solutionDataReaderImpl.ListMeeting();

            #region  根据时间戳判定是否需要同步
            // Both settings are reloaded on every upload, so GetSyncData works from what the
            // previous successful upload wrote. Example: SyncDataTimeStamp 0 and SyncDataAutomatic
            // 0 give _lastsynctime 0 and _isFullBack true, so every row is sent. After success the
            // time is stored and the flag is reset to 1, so later uploads send only rows with
            // newer times.
            _lastsynctime = UserEnv.UserConfig.ReadInt32("UploadBackupDataInfo", "SyncDataTimeStamp", 0);
            _isFullBack = UserEnv.UserConfig.ReadInt32("UploadBackupDataInfo", "SyncDataAutomatic", 1) == 0 ? true : false;
            #endregion

            #region 未临床数据
            // Header of the upload document: a table name and an XML payload wrapped in JSON-like
            // text. It serves as the format text into which the two selections are placed further
            // down.
            StringBuilder stringSb = new StringBuilder();
            stringSb.AppendLine("{");
            stringSb.AppendLine("   \"TableName\":\"{0}\",");
            stringSb.AppendLine("   \"TableData\":");
            stringSb.AppendLine("       {");
            stringSb.AppendLine("       \"TableDataKind\":\"XML\",");
            stringSb.AppendLine("       \"TableDataValue\":\"");
            stringSb.AppendLine("<Items>");
            #endregion
            #region 不同步的数据同步时间为0，只同步数据库中跟新的数据
            // First pass: rows are selected by creation time (type 0). Example: with _lastsynctime
            // 1000, a teacher with cTime 1500 is included and one with cTime 800 is not, unless
            // the full-backup case applies.
            StringBuilder syncsb = new StringBuilder();
            syncsb.AppendLine("");

            // The provider sequences are selected here and appended later, after the solution
            // tables. The Each* sequences are enumerated again in the second pass.
            var syncgradedata = GetSyncData<EnVCGrade>(_dataProviderBaseData.EachGrade(),0);//年级信息
            var syncteacherdata = GetSyncData<EnVCTeacher>(_dataProviderBaseData.EachTeacher(),0);//教师信息
            var syncsubjectdata = GetSyncData<EnVCSubject>(_dataProviderBaseData.EachSubject(),0);//学科
            var syncspadudata = GetSyncData<EnVCSquad>(_dataProviderBaseData.EachSquad(),0);//班级
            var syncresourcedata = GetSyncData<EnVCResource>(_dataProviderBaseData.EachResource(),0);//班级班干部
            var syncclassroomdata = GetSyncData<EnVCClassroom>(_dataProviderBaseData.EachClassroom(),0);//教室
            var syncareadata = GetSyncData<EnVCArea>(_dataProviderBaseData.EachArea(),0);//区域

            // Each BuildXmlItem call adds one line, and an empty selection adds an empty line, so
            // the blocks keep a fixed order whatever their content.
            syncsb.AppendLine(BuildXmlItem(GetSyncData<EnVCSolution>(listSolution, 0)));//方案信息

            // EnVCSolutionCfg has no branch in GetTypeValue, and neither do
            // EnVCEntityCombTimeAbsRule, EnVCLessonAct, EnVCMeeting, EnVCPreSchedule,
            // EnVCEntityTimeAbsRule, EntityLock, EnVCMeetingAct, EnVCMeetingTeacher,
            // EnVCGroupOfView, EnVCEntityRelation or EnVCSolutionSnapshot. Their time reads as 0,
            // so with a non-negative cutoff they are sent only in the full-backup case.
            syncsb.AppendLine(BuildXmlItem(GetSyncData<EnVCSolutionCfg>(listSolutionCfg, 0)));//方案配置信息

            syncsb.AppendLine(BuildXmlItem(GetSyncData<EnVCEntityCombTimeAbsRule>(listEntityCombTimeAbsRule, 0)));//教师共时规则

            syncsb.AppendLine(BuildXmlItem(GetSyncData<EnVCLessonAct>(listLessonAct, 0)));//课时

            syncsb.AppendLine(BuildXmlItem(GetSyncData<EnVCMeeting>(listMeeting, 0)));//教案

            syncsb.AppendLine(BuildXmlItem(syncareadata));//区域
            syncsb.AppendLine(BuildXmlItem(syncclassroomdata));//教室
            syncsb.AppendLine(BuildXmlItem(syncresourcedata));//教师班干部
            syncsb.AppendLine(BuildXmlItem(syncspadudata));//班级
            syncsb.AppendLine(BuildXmlItem(syncgradedata));//年级
            syncsb.AppendLine(BuildXmlItem(syncteacherdata));//教师
            syncsb.AppendLine(BuildXmlItem(syncsubjectdata));//学科

            syncsb.AppendLine(BuildXmlItem(GetSyncData<EnVCGroupOfTchMutex>(listGroupOfTchMutex, 0)));//教师互斥数据

            syncsb.AppendLine(BuildXmlItem(GetSyncData<EnVCGroupOfTchActSumSmooth>(listGroupOfTchActSumSmooth, 0)));//教师总量数据

            syncsb.AppendLine(BuildXmlItem(GetSyncData<EnVCGroupOfRule>(listGroupOfRule, 0)));//规则

            syncsb.AppendLine(BuildXmlItem(GetSyncData<EnVCLessonCategory>(listLessonCategory, 0)));//课时分类

            syncsb.AppendLine(BuildXmlItem(GetSyncData<EnVCGradeLesson>(listGradeLesson, 0)));//年级课时分组

            syncsb.AppendLine(BuildXmlItem(GetSyncData<EnVCLesson>(listLesson, 0)));//课时分类

            syncsb.AppendLine(BuildXmlItem(GetSyncData<EnVCPreSchedule>(listPreSchedule, 0)));//预排课时

            syncsb.AppendLine(BuildXmlItem(GetSyncData<EnVCEntityTimeAbsRule>(listEntityTimeAbsRule, 0)));//无需求时间限制

            syncsb.AppendLine(BuildXmlItem(GetSyncData<EntityLock>(listEntityLock, 0)));//实体锁

            syncsb.AppendLine(BuildXmlItem(GetSyncData<EnVCMeetingAct>(listMeetingAct, 0)));//年级活动

            syncsb.AppendLine(BuildXmlItem(GetSyncData<EnVCMeetingTeacher>(listMeetingTeacher, 0)));//全体师生参与计划的教师

            syncsb.AppendLine(BuildXmlItem(GetSyncData<EnVCGroupOfLsnSeries>(listGroupOfLsnSeries, 0)));//班级班干部

            syncsb.AppendLine(BuildXmlItem(GetSyncData<EnVCGroupOfTchStyle>(listGroupOfTchStyle, 0)));//教师步调数据

            syncsb.AppendLine(BuildXmlItem(GetSyncData<EnVCGroupOfView>(listGroupOfView, 0)));//学科共时，活动类型

            syncsb.AppendLine(BuildXmlItem(GetSyncData<EnVCEntityRelation>(listEntityRelation, 0)));//活动约束关系表
            // Snapshot rows go last in this pass and follow the full-backup-only rule described
            // above.
            syncsb.AppendLine(BuildXmlItem(GetSyncData<EnVCSolutionSnapshot>(listSolutionSnapshot, 0)));

            syncsb.AppendLine("</Items>");
            syncsb.AppendLine("\" }}");
            #endregion

            #region 临床同步的数据同步时间为0，同步全量数据
            // Second pass: the same tables are selected by modification time (type 1), so rows
            // edited since the last upload are sent even when they were created earlier. A row
            // both created and edited after the cutoff appears in both passes.
            StringBuilder syncsb_1 = new StringBuilder();
            syncsb_1.AppendLine("");

            // The provider variables from the first pass are reused and overwritten with the mTime
            // selection.
            syncgradedata = GetSyncData<EnVCGrade>(_dataProviderBaseData.EachGrade(), 1);//年级信息
            syncteacherdata = GetSyncData<EnVCTeacher>(_dataProviderBaseData.EachTeacher(), 1);//教师信息
            syncsubjectdata = GetSyncData<EnVCSubject>(_dataProviderBaseData.EachSubject(), 1);//学科
            syncspadudata = GetSyncData<EnVCSquad>(_dataProviderBaseData.EachSquad(), 1);//班级
            syncresourcedata = GetSyncData<EnVCResource>(_dataProviderBaseData.EachResource(), 1);//班级班干部
            syncclassroomdata = GetSyncData<EnVCClassroom>(_dataProviderBaseData.EachClassroom(), 1);//教室
            syncareadata = GetSyncData<EnVCArea>(_dataProviderBaseData.EachArea(), 1);//区域

            syncsb_1.AppendLine(BuildXmlItem(GetSyncData<EnVCMeeting>(listMeeting, 1)));//教案

            syncsb_1.AppendLine(BuildXmlItem(GetSyncData<EnVCLessonAct>(listLessonAct, 1)));//课时

            syncsb_1.AppendLine(BuildXmlItem(GetSyncData<EnVCSolution>(listSolution, 1)));//方案信息

            syncsb_1.AppendLine(BuildXmlItem(GetSyncData<EnVCSolutionCfg>(listSolutionCfg, 1)));//方案配置信息

            syncsb_1.AppendLine(BuildXmlItem(GetSyncData<EnVCEntityCombTimeAbsRule>(listEntityCombTimeAbsRule, 1)));//教师共时规则


            syncsb_1.AppendLine(BuildXmlItem(syncareadata));//区域
            syncsb_1.AppendLine(BuildXmlItem(syncclassroomdata));//教室
            syncsb_1.AppendLine(BuildXmlItem(syncresourcedata));//教师班干部
            syncsb_1.AppendLine(BuildXmlItem(syncspadudata));//班级
            syncsb_1.AppendLine(BuildXmlItem(syncgradedata));//年级
            syncsb_1.AppendLine(BuildXmlItem(syncteacherdata));//教师
            syncsb_1.AppendLine(BuildXmlItem(syncsubjectdata));//学科


            syncsb_1.AppendLine(BuildXmlItem(GetSyncData<EnVCGroupOfTchMutex>(listGroupOfTchMutex, 1)));//教师互斥数据

            syncsb_1.AppendLine(BuildXmlItem(GetSyncData<EnVCGroupOfTchActSumSmooth>(listGroupOfTchActSumSmooth, 1)));//教师总量数据

            syncsb_1.AppendLine(BuildXmlItem(GetSyncData<EnVCGroupOfRule>(listGroupOfRule, 1)));//规则

            syncsb_1.AppendLine(BuildXmlItem(GetSyncData<EnVCLessonCategory>(listLessonCategory, 1)));//课时分类

            syncsb_1.AppendLine(BuildXmlItem(GetSyncData<EnVCGradeLesson>(listGradeLesson, 1)));//年级课时分组

            syncsb_1.AppendLine(BuildXmlItem(GetSyncData<EnVCLesson>(listLesson, 1)));//课时

            syncsb_1.AppendLine(BuildXmlItem(GetSyncData<EnVCPreSchedule>(listPreSchedule, 1)));//预排课时

            syncsb_1.AppendLine(BuildXmlItem(GetSyncData<EnVCEntityTimeAbsRule>(listEntityTimeAbsRule, 1)));//无需求时间限制

            syncsb_1.AppendLine(BuildXmlItem(GetSyncData<EntityLock>(listEntityLock, 1)));//实体锁

            syncsb_1.AppendLine(BuildXmlItem(GetSyncData<EnVCMeetingAct>(listMeetingAct, 1)));//年级活动

            syncsb_1.AppendLine(BuildXmlItem(GetSyncData<EnVCMeetingTeacher>(listMeetingTeacher, 1)));//全体师生参与计划的教师

            syncsb_1.AppendLine(BuildXmlItem(GetSyncData<EnVCGroupOfLsnSeries>(listGroupOfLsnSeries, 1)));//班级班干部

            syncsb_1.AppendLine(BuildXmlItem(GetSyncData<EnVCGroupOfTchStyle>(listGroupOfTchStyle, 1)));//教师步调数据

            syncsb_1.AppendLine(BuildXmlItem(GetSyncData<EnVCGroupOfView>(listGroupOfView, 1)));//学科共时，活动类型

            syncsb_1.AppendLine(BuildXmlItem(GetSyncData<EnVCEntityRelation>(listEntityRelation, 1)));//活动约束关系表
            syncsb_1.AppendLine(BuildXmlItem(GetSyncData<EnVCSolutionSnapshot>(listSolutionSnapshot, 1)));

            syncsb_1.AppendLine("</Items>");
            syncsb_1.AppendLine("\" }}");

            #endregion

            // 发送数据.
            string interUploadData = string.Format(stringSb.ToString(), syncsb);
            interUploadData = string.Format(interUploadData, syncsb_1).Trim();
            interUploadData = interUploadData.TrimEnd().TrimStart();

            // Each upload writes a new, uniquely named file under Temp in the program folder,
            // creating the directory on first use. It is this file, not the in-memory string, that
            // gets posted.
            string fileName = AppDomain.CurrentDomain.BaseDirectory + @"Temp\BakSolutionData" + Guid.NewGuid().ToString() + @".xml";
            FileInfo file = new FileInfo(fileName);
            if (file.Directory != null && !file.Directory.Exists) file.Directory.Create();
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                writer.WriteLine(interUploadData);
                writer.Flush();
                writer.Close();
            }

            // The written file must contain an Items node before anything is sent. Otherwise the
            // upload stops with an error message, and the stored timestamp is left unchanged.
            if (!XmlHelper.IsSelectNode(fileName, "Items") && !XmlHelper.IsSelectNode(fileName, "Items"))
            {
                MessageBox.Show("程序出错，请联系管理员!");
                return;
            }
            try
            {
                // This request uses MakeSign, whose digest covers the salt, the license id and a
                // time, but no table names.
                var url = "http://down.example/Api_UploadSyncTableData"
                + "?timestamp=" + TimeHelper.GetTime() + "&appuser=" + AgencyInfo.LicenseId
                + "&sign=" + MakeSign() + "&machineCode=" + MachineCodeHelper.GetMachineCode();

                HttpHelper http = new HttpHelper();

                var json = http.PostFile(url, fileName, Encoding.UTF8, 300, "", null, "", null);
                if (!string.IsNullOrEmpty(json))
                {
                    JObject jsonObj = JObject.Parse(json.Trim());
                    if (jsonObj != null)
                    {
                        // Only a reply with ResultId 0 and ResultInfo OK advances
                        // SyncDataTimeStamp. Any other reply leaves it as it was, so the next
                        // upload selects from the same cutoff again.
                        if (jsonObj["ResultId"].ToString() == "0" &&
                        jsonObj["ResultData"]["ResultInfo"].ToString() == "OK")
                        {
                            UserEnv.UserConfig.WriteInt64("UploadBackupDataInfo", "SyncDataTimeStamp", TimeHelper.GetTime());
                            // A full backup happens once: the flag is set back to 1, so
                            // _isFullBack is false on the next call.
                            if (_isFullBack) UserEnv.UserConfig.WriteInt64("UploadBackupDataInfo", "SyncDataAutomatic", 1);
                            MessageBox.Show("客户端方案备份(已保存到云端平台)");
                        }
                        else MessageBox.Show("保存方案备份失败");
                    }
                }
            }
            catch (Exception exception)
            {
                // Failures here, including a malformed reply, only show a message. Settings change
                // only on the success branch above, and the temp file remains on disk.
                MessageBox.Show("请求发生错误,无法获取服务器版本信息！");
            }
        }

        /// <summary>
        /// 生成上传的签名
        /// </summary>
        /// <returns></returns>
        public static string MakeSign()
        {
            // The digest is MD5 over the salt, the license id and the current time joined as text,
            // written as 32 lowercase hex characters through x2. The ToLower call leaves that text
            // unchanged.
            string signStr = AgencyInfo.LicenseSalt + AgencyInfo.LicenseId + TimeHelper.GetTime();
            MD5 md5 = System.Security.Cryptography.MD5.Create();
            byte[] MD5Bytes = md5.ComputeHash(Encoding.UTF8.GetBytes(signStr));
            StringBuilder builder = new StringBuilder();
            foreach (var b in MD5Bytes)
                builder.Append(b.ToString("x2"));
            return builder.ToString().ToLower();
        }


        /// <summary>
        /// 生成同步的签名
        /// </summary> 
        /// <timestamp>时间戳</timestamp> 
        /// <returns></returns>
        public static string MakeSyncSign(string tableName, long timestamp, long autoId = -1)
        {
            // An autoId of -1 selects the short form, so a real autoId of -1 cannot be signed with
            // the long form. Example: with autoId 5 and timestamp 123, the text is salt + id + "5"
            // + "123" + tableName; with the default, the "5" is absent. The digest is encoded the
            // same way as in MakeSign.
            string signStr = string.Empty;
            if (autoId == -1)
            {
                signStr = AgencyInfo.LicenseSalt + AgencyInfo.LicenseId + timestamp + tableName;

            }
            else
            {
                signStr = AgencyInfo.LicenseSalt + AgencyInfo.LicenseId + autoId + timestamp + tableName;
            }
            MD5 md5 = System.Security.Cryptography.MD5.Create();
            byte[] MD5Bytes = md5.ComputeHash(Encoding.UTF8.GetBytes(signStr));
            StringBuilder builder = new StringBuilder();
            foreach (var b in MD5Bytes)
                builder.Append(b.ToString("x2"));
            return builder.ToString().ToLower();
        }
        /// <summary>
        /// 对数据增删改查进一步详细化
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dataList"></param>
        /// <param name="type">0创建时间；!0修改时间</param>
        /// <returns></returns>
        public static List<T> GetSyncData<T>(IEnumerable<T> dataList, int type)
        {
            // Keeps a row when its cTime (type 0) or mTime (any other type) is greater than
            // _lastsynctime; otherwise it keeps the row only when _lastsynctime is 0 and
            // _isFullBack is true. Both fields are set by BuildUploadData, so calls made outside
            // it use whatever the last upload loaded. Input order is preserved.
            List<T> synclist = new List<T>();
            foreach (var t in dataList)
            {
                // For types GetTypeValue does not know, the value is 0, so with a non-negative
                // cutoff those rows pass only through the full-backup branch.
                if (GetTypeValue<T>(t, type) > _lastsynctime)
                {
                    synclist.Add(t);
                }
                else
                {
                    //全部同步
                    if (_lastsynctime == 0 && _isFullBack) synclist.Add(t);
                }
            }
            return synclist;
        }

        /// <summary>
        /// WinForm 主窗口的标准Startup事件代码.
        /// </summary>
        /// <param name="clientAppVersion">客户端版本号.</param>
        public static void WinFmAppInit(string clientAppVersion)
        {
            // ClientAppInfo is filled first. The rest builds the log, config, converters and
            // database layer in that order, because the database step reads ClientAppConfig.
            ClientAppInfo = new EnClientAppInfo
            {
                ClientAppId = AgencyInfo.ClientAppId, //取出一个编号.
                ClientAppVersion = clientAppVersion,
                ClientHostName = Environment.MachineName,
                ClientOSVersion = Environment.OSVersion.ToString()
            };

          

            //初始化日志.
            string fn;
           

         

            // 设置日志文件名的目的在于 IIS 等环境下的程序目录不可写入.
            fn = ExApp_WinFm.GetAssistFileName(null, ".Log.txt");
            // The log path comes from GetAssistFileName with a .Log.txt suffix instead of a fixed
            // file in the program folder.
            ClientAppLog = new SimpleLogImpl_Text(fn, true, 0, LogLevel.All);
          
            // With a debugger attached, settings come from an XML file found through
            // GetAssistFileName; otherwise they come from the application configuration.
            if (ExDbg.IsAttached) //是测试版,使用XML配置参数
            {
                string xmlFileName = ExApp_WinFm.GetAssistFileName(null, ".Config.XML");
                ClientAppConfig = new ConfigImpl_XML(xmlFileName, false);
            }
            else //是发行版,使用系统配置文件参数
            {
                ClientAppConfig = new ConfigImpl_Configuration(false);
            }


            //Framework 类构造.
            string shzpyDataFile;
            HzPyMapperImpl_Dictionary hzPyMapper;
            

            // Application.StartupPath is the folder of the executable, so this lookup does not
            // depend on the current directory, unlike the mdb paths below.
            shzpyDataFile = Application.StartupPath + @"\mdb\HzPyDict.csv";
            //规范起来..
            if (!ExIO.FileExist(shzpyDataFile)) shzpyDataFile = Application.StartupPath + @"\Dictionary\HzPyDict.csv"; 
            // If neither dictionary file exists, HzPyConvert stays null and only a message is
            // shown; startup continues.
            if (ExIO.FileExist(shzpyDataFile))
            {
                hzPyMapper = new HzPyMapperImpl_Dictionary(shzpyDataFile);
                HzPyConvert = new HzPyConvertImpl(hzPyMapper); //必须手工初始化.
            }
            else
            MessageBox.Show("错误,没有拼音数据. 14094599887");


            // Both Excel helpers are created unconditionally and are independent of the database
            // step below.
            BindToExcel = new TorsaRen.ExcelImportExport.ByAspose.BindToExcelImpl();
            ExcelImportExport = new TorsaRen.ExcelImportExport.ByAspose.ExcelImportExportImpl();


            // 业务逻辑核心.
            string AccessDBFileName;
            string ConnString;

            //程序运行目录
            const string appPath = @"mdb\";
            // appPath is relative, so Model.mdb, Change.mdb and NowModel.mdb resolve against the
            // process's current directory.
            AccessDBFileName = appPath + "Model.mdb";
            // The connection string and the database kind come from the program's settings; the
            // local Access file is the default.
            ConnString = ClientAppConfig.ReadString(ConstStrCommon, AppConfigKeyName_DbConnString, "PROVIDER=Microsoft.Jet.OLEDB.4.0;DATA SOURCE=" + AccessDBFileName);
            // When the DbKind setting is absent, null is passed in with MicrosoftAccess as the
            // fallback value.
            DbKind dbKind = ExEnum.TryGetValue(ClientAppConfig.ReadString(ConstStrCommon, AppConfigKeyName_DbKind, null), DbKind.MicrosoftAccess);
            try
            {
                //处理mdb文件不能编辑的情况,影响了版本升级
                string foldername = null;
                // Looks only at files directly in the current directory and takes the first whose
                // full path contains ".mdb". Names such as Plan.mdb.bak therefore match as well.
                var files = Directory.GetFiles(Environment.CurrentDirectory).ToList().FirstOrDefault(t => t.Contains(".mdb"));//可能时备份文件
                // The swap happens only for Access. The loose file replaces mdb\Model.mdb, and the
                // old model is parked as Change.mdb so it can be restored if a step fails.
                if (dbKind == DbKind.MicrosoftAccess && files != null)
                {
                    //原来版本使用的库
                    string mdbpath = appPath + @"Change.mdb";
                    try
                    {
                        // foldername keeps the loose file's base name: for Plan.mdb.bak,
                        // GetFileNameWithoutExtension gives Plan.mdb and Replace leaves Plan. The
                        // name is written to DbConfig further down.
                        foldername = Path.GetFileNameWithoutExtension(files).Replace(".mdb", "");

                        if (File.Exists(mdbpath))
                            File.Delete(mdbpath);
                        // Order matters here: the current model is moved aside first so the loose
                        // file can take its name, and the parked copy is deleted only after both
                        // moves succeed.
                        File.Move(AccessDBFileName, mdbpath);
                        File.Move(files, AccessDBFileName);
                        File.Delete(mdbpath);
                    }
                    catch (Exception ex)
                    {
                        // On failure, foldername is cleared so nothing is recorded, and the parked
                        // copy is moved back if it exists.
                        foldername = null;
                        if (File.Exists(mdbpath))
                        {
                            File.Move(mdbpath, AccessDBFileName);
                        }
                    }
                }

                // Runs after the swap. A missing Model.mdb is filled from the NowModel.mdb
                // template, and failing that, BizLogicImpl is asked to create the file.
                if (dbKind == DbKind.MicrosoftAccess && !ExIO.FileExist(AccessDBFileName))
                {
                    //复制模板数据库
                    string mdbpathmodel = appPath + @"NowModel.mdb";
                    if (ExIO.FileExist(mdbpathmodel))
                    {
                        // A failed copy is ignored; the existence check below decides whether to
                        // fall back to creating the file.
                        try { File.Copy(mdbpathmodel, AccessDBFileName); }
                        catch { };
                    }                    

                    if (!ExIO.FileExist(AccessDBFileName))
                        BizLogicImpl.TryCreateAccessDB_FileName(AccessDBFileName); //尝试自动创建一个数据库文档.
                }


                // BizLogic is created with the configured connection string, not with
                // AccessDBFileName. For Access, it is the default string that points at
                // mdb\Model.mdb.
                BizLogic = new BizLogicImpl(AgencyInfo.ClientAppId, ConnString, dbKind, null, null);
                // Both upgrade an older Access file; a MariaDB database is made by this program from
                // the current model and has nothing of the old schema to upgrade.
                if (dbKind == DbKind.MicrosoftAccess)
                {
                    BizLogic.TryCreateField(); //尝试兼容旧版方案文件.
                    BizLogic.DoExamData();
                }

                // Runs only when the swap succeeded, and only after BizLogic exists, because it
                // writes through BizLogic's DbHelper.
                if (!String.IsNullOrEmpty(foldername)) //修改过文件名,必须写入对应配置
                {
                    // The loose file's name is stored under the fixed key _This_LastMdb_Filename_.
                    // The row is updated if it exists and added otherwise.
                    DbConfig dbcfg = BizLogic.DbHelper.Get<DbConfig>("_This_LastMdb_Filename_");
                    //正常情况不能没有这个字段.       
                    if (dbcfg == null)
                    {
                        dbcfg = new DbConfig { Key = "_This_LastMdb_Filename_", Value = foldername };
                        BizLogic.DbHelper.Add(dbcfg);
                    }
                    else
                    {
                        dbcfg.Value = foldername;
                        BizLogic.DbHelper.Update(dbcfg);
                    }
                }
               
            }
            catch (Exception ex)
            {
                // Any failure in this block is shown to the user and then swallowed, so BizLogic
                // can be left null or partly set up while startup continues.
                ExUI.ShowExceptioInfo("工作方案基础数据加载失败.数据库文档已损坏或不存在.", ex);
            }
           

            // UserEnv is created after the try, so it exists even when the database step failed.
            // BuildSyncData and BuildUploadData read their settings through it.
            UserEnv = new UserEnvironmentImpl();
        }

        /// <summary>
        /// 修复数据库
        /// </summary>
        /// <param name="mdwfilename"></param>
        public static void CompactAccessDB(string mdwfilename)
        {
            // Works on a copy, not the live file: mdb\Model.mdb is copied to a scratch file in the
            // current directory, any existing mdwfilename is deleted first, and CompactDatabase
            // then writes the compacted result to mdwfilename.
            String backupFileName = "__interClient_DB_bak.mdb";
            File.Copy(@"mdb\Model.mdb", backupFileName, true);
            String s = @"PROVIDER=Microsoft.Jet.OLEDB.4.0;Data Source=" +
                       backupFileName;
            if (File.Exists(mdwfilename)) File.Delete(mdwfilename);
            String s2 = "\"PROVIDER=Microsoft.Jet.OLEDB.4.0;Data Source=" +
                        mdwfilename + ";\"";
            Object jro;
            Object[] jroPar;
            // JRO is reached through late-bound COM by ProgID, so the component must be registered
            // on the machine. Without it, GetTypeFromProgID returns null and CreateInstance
            // throws.
            jro = Activator.CreateInstance(Type.GetTypeFromProgID("JRO.JetEngine"));
            jroPar = new object[2];
            jroPar[0] = s;
            jroPar[1] = s2;
            jro.GetType().InvokeMember("CompactDatabase", BindingFlags.InvokeMethod, null, jro, jroPar);
            // The COM object is released right after use, then the scratch copy is deleted and a
            // failed delete is ignored. If CompactDatabase throws, neither step runs.
            System.Runtime.InteropServices.Marshal.ReleaseComObject(jro);
            try
            {
                File.Delete(backupFileName);
            }
            catch
            {
            }
            jro = null;
        }

        /// <summary>
        /// Treats the string as milliseconds since the Unix epoch in local time; appending four
        /// zeros multiplies by 10,000, which turns milliseconds into ticks. Example: "1500" becomes
        /// 15,000,000 ticks, 1.5 seconds after the epoch. Non-numeric input throws from long.Parse.
        /// </summary>
        private static DateTime StampToDateTime(string timeStamp)
        {
            DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            long lTime = long.Parse(timeStamp + "0000");
            TimeSpan toNow = new TimeSpan(lTime);
            return dtStart.Add(toNow);
        }
        /// <summary>
        /// 根据对象类型判定对象的值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <param name="type">0创建时间；!0修改时间</param>
        /// <returns></returns>
        public static long GetTypeValue<T>(T obj, int type)
        {
            // Dispatch is on the exact runtime type, so a subclass of a listed entity falls
            // through and gets 0, and a null obj throws on GetType. Sixteen entity types are
            // covered, each exposing cTime and mTime.
            Type t = obj.GetType();

            if (t == typeof(EnVCSolution))
            {
                if (type == 0) return (obj as EnVCSolution).cTime;
                else return (obj as EnVCSolution).mTime;
            }

            if (t == typeof(EnVCGrade))
            {
                if (type == 0) return (obj as EnVCGrade).cTime;
                else return (obj as EnVCGrade).mTime;
            }

            if (t == typeof(EnVCSquad))
            {
                if (type == 0) return (obj as EnVCSquad).cTime;
                else return (obj as EnVCSquad).mTime;
            }

            if (t == typeof(EnVCSubject))
            {
                if (type == 0) return (obj as EnVCSubject).cTime;
                else return (obj as EnVCSubject).mTime;
            }

            if (t == typeof(EnVCTeacher))
            {
                if (type == 0) return (obj as EnVCTeacher).cTime;
                else return (obj as EnVCTeacher).mTime;
            }

            if (t == typeof(EnVCArea))
            {
                if (type == 0) return (obj as EnVCArea).cTime;
                else return (obj as EnVCArea).mTime;
            }

            if (t == typeof(EnVCClassroom))
            {
                if (type == 0) return (obj as EnVCClassroom).cTime;
                else return (obj as EnVCClassroom).mTime;
            }

            if (t == typeof(EnVCResource))
            {
                if (type == 0) return (obj as EnVCResource).cTime;
                else return (obj as EnVCResource).mTime;
            }

            if (t == typeof(EnVCLessonCategory))
            {
                if (type == 0) return (obj as EnVCLessonCategory).cTime;
                else return (obj as EnVCLessonCategory).mTime;
            }

            if (t == typeof(EnVCGradeLesson))
            {
                if (type == 0) return (obj as EnVCGradeLesson).cTime;
                else return (obj as EnVCGradeLesson).mTime;
            }

            if (t == typeof(EnVCLesson))
            {
                if (type == 0) return (obj as EnVCLesson).cTime;
                else return (obj as EnVCLesson).mTime;
            }

            if (t == typeof(EnVCGroupOfRule))
            {
                if (type == 0) return (obj as EnVCGroupOfRule).cTime;
                else return (obj as EnVCGroupOfRule).mTime;
            }

            if (t == typeof(EnVCGroupOfLsnSeries))
            {
                if (type == 0) return (obj as EnVCGroupOfLsnSeries).cTime;
                else return (obj as EnVCGroupOfLsnSeries).mTime;
            }

            if (t == typeof(EnVCGroupOfTchActSumSmooth))
            {
                if (type == 0) return (obj as EnVCGroupOfTchActSumSmooth).cTime;
                else return (obj as EnVCGroupOfTchActSumSmooth).mTime;
            }

            if (t == typeof(EnVCGroupOfTchMutex))
            {
                if (type == 0) return (obj as EnVCGroupOfTchMutex).cTime;
                else return (obj as EnVCGroupOfTchMutex).mTime;
            }

            if (t == typeof(EnVCGroupOfTchStyle))
            {
                if (type == 0) return (obj as EnVCGroupOfTchStyle).cTime;
                else return (obj as EnVCGroupOfTchStyle).mTime;
            }

            // Any other type reads as 0, which GetSyncData treats as never newer than a
            // non-negative cutoff.
            return 0;
        }
        /// <summary>
        /// Turns one JSON row into the R-prefixed entity for its table and replaces its SolutionId
        /// with _CuurentId, so the row belongs to the solution being restored. It then passes the
        /// row to AddForTransaction. Unknown table names are ignored and still return true.
        /// </summary>
        public static bool RecoveryDataForAccess(string tableName, string obj)
        {

            switch (tableName)
            {
                case "EnVCSolution":
                    REnVCSolution solution = JsonConvert.DeserializeObject<REnVCSolution>(obj);
                    solution.SolutionId = _CuurentId;
                    BizLogic.DbHelper.AddForTransaction<REnVCSolution>(solution);
                    break;
                case "EnVCSolutionCfg":
                    REnVCSolutionCfg solutioncfg = JsonConvert.DeserializeObject<REnVCSolutionCfg>(obj);
                    solutioncfg.SolutionId = _CuurentId;
                    // A config row without a Key is dropped and reported with false, and the
                    // caller carries on with the next row.
                    if (solutioncfg.Key == null)
                    {
                        return false;
                    }
                    BizLogic.DbHelper.AddForTransaction<REnVCSolutionCfg>(solutioncfg);
                    break;
                case "EnVCLessonAct":
                    REnVCLessonAct teacheract = JsonConvert.DeserializeObject<REnVCLessonAct>(obj);
                    teacheract.SolutionId = _CuurentId;
                    BizLogic.DbHelper.AddForTransaction<REnVCLessonAct>(teacheract);
                    break;
                case "EnVCMeeting":
                    REnVCMeeting meeting = JsonConvert.DeserializeObject<REnVCMeeting>(obj);
                    meeting.SolutionId = _CuurentId;
                    BizLogic.DbHelper.AddForTransaction<REnVCMeeting>(meeting);
                    break;
                case "EnVCEntityCombTimeAbsRule":
                    REnVCEntityCombTimeAbsRule entitycombtimeabsrule = JsonConvert.DeserializeObject<REnVCEntityCombTimeAbsRule>(obj);
                    entitycombtimeabsrule.SolutionId = _CuurentId;
                    BizLogic.DbHelper.AddForTransaction<REnVCEntityCombTimeAbsRule>(entitycombtimeabsrule);
                    break;
                case "EnVCSolutionSnapshot":
                    REnVCSolutionSnapshot solutionsnapshot = JsonConvert.DeserializeObject<REnVCSolutionSnapshot>(obj);
                    solutionsnapshot.SolutionId = _CuurentId;
                    BizLogic.DbHelper.AddForTransaction<REnVCSolutionSnapshot>(solutionsnapshot);
                    break;

                case "EnVCGroupOfTchMutex":
                    REnVCGroupOfTchMutex groupofTchMutex = JsonConvert.DeserializeObject<REnVCGroupOfTchMutex>(obj);
                    groupofTchMutex.SolutionId = _CuurentId;
                    BizLogic.DbHelper.AddForTransaction<REnVCGroupOfTchMutex>(groupofTchMutex);
                    break;
                case "EnVCSubject":
                    REnVCSubject subject = JsonConvert.DeserializeObject<REnVCSubject>(obj);
                    subject.SolutionId = _CuurentId;
                    BizLogic.DbHelper.AddForTransaction<REnVCSubject>(subject);
                    break;
                case "EnVCSquad":
                    REnVCSquad squad = JsonConvert.DeserializeObject<REnVCSquad>(obj);
                    squad.SolutionId = _CuurentId;
                    BizLogic.DbHelper.AddForTransaction<REnVCSquad>(squad);
                    break;
                case "EnVCGroupOfTchActSumSmooth":
                    REnVCGroupOfTchActSumSmooth groupoftchactsum = JsonConvert.DeserializeObject<REnVCGroupOfTchActSumSmooth>(obj);
                    groupoftchactsum.SolutionId = _CuurentId;
                    BizLogic.DbHelper.AddForTransaction<REnVCGroupOfTchActSumSmooth>(groupoftchactsum);
                    break;
                case "EnVCGroupOfRule":
                    REnVCGroupOfRule groupofrule = JsonConvert.DeserializeObject<REnVCGroupOfRule>(obj);
                    groupofrule.SolutionId = _CuurentId;
                    BizLogic.DbHelper.AddForTransaction<REnVCGroupOfRule>(groupofrule);
                    break;
                case "EnVCLessonCategory":
                    REnVCLessonCategory lessoncategory = JsonConvert.DeserializeObject<REnVCLessonCategory>(obj);
                    lessoncategory.SolutionId = _CuurentId;
                    BizLogic.DbHelper.AddForTransaction<REnVCLessonCategory>(lessoncategory);
                    break;
                case "EnVCGradeLesson":
                    REnVCGradeLesson gradelesson = JsonConvert.DeserializeObject<REnVCGradeLesson>(obj);
                    gradelesson.SolutionId = _CuurentId;
                    BizLogic.DbHelper.AddForTransaction<REnVCGradeLesson>(gradelesson);
                    break;
                case "EnVCLesson":
                    REnVCLesson lesson = JsonConvert.DeserializeObject<REnVCLesson>(obj);
                    lesson.SolutionId = _CuurentId;
                    BizLogic.DbHelper.AddForTransaction<REnVCLesson>(lesson);
                    break;
                case "EnVCPreSchedule":
                    REnVCPreSchedule preSchedule = JsonConvert.DeserializeObject<REnVCPreSchedule>(obj);
                    preSchedule.SolutionId = _CuurentId;
                    BizLogic.DbHelper.AddForTransaction<REnVCPreSchedule>(preSchedule);
                    break;
                case "EnVCEntityTimeAbsRule":
                    REnVCEntityTimeAbsRule entitytimeabsrule = JsonConvert.DeserializeObject<REnVCEntityTimeAbsRule>(obj);
                    entitytimeabsrule.SolutionId = _CuurentId;
                    BizLogic.DbHelper.AddForTransaction<REnVCEntityTimeAbsRule>(entitytimeabsrule);
                    break;
                // The table name EntityLock has no EnVC prefix but maps to REnVCEntityLock.
                case "EntityLock":
                    REnVCEntityLock entityLock = JsonConvert.DeserializeObject<REnVCEntityLock>(obj);
                    entityLock.SolutionId = _CuurentId;
                    BizLogic.DbHelper.AddForTransaction<REnVCEntityLock>(entityLock);
                    break;
                case "EnVCMeetingAct":
                    REnVCMeetingAct meetingact = JsonConvert.DeserializeObject<REnVCMeetingAct>(obj);
                    meetingact.SolutionId = _CuurentId;
                    BizLogic.DbHelper.AddForTransaction<REnVCMeetingAct>(meetingact);
                    break;
                case "EnVCMeetingTeacher":
                    REnVCMeetingTeacher meetingteacher = JsonConvert.DeserializeObject<REnVCMeetingTeacher>(obj);
                    meetingteacher.SolutionId = _CuurentId;
                    BizLogic.DbHelper.AddForTransaction<REnVCMeetingTeacher>(meetingteacher);
                    break;
                case "EnVCGroupOfLsnSeries":
                    REnVCGroupOfLsnSeries groupoflsheries = JsonConvert.DeserializeObject<REnVCGroupOfLsnSeries>(obj);
                    groupoflsheries.SolutionId = _CuurentId;
                    BizLogic.DbHelper.AddForTransaction<REnVCGroupOfLsnSeries>(groupoflsheries);
                    break;
                case "EnVCGroupOfTchStyle":
                    REnVCGroupOfTchStyle groupofTchstyle = JsonConvert.DeserializeObject<REnVCGroupOfTchStyle>(obj);
                    groupofTchstyle.SolutionId = _CuurentId;
                    BizLogic.DbHelper.AddForTransaction<REnVCGroupOfTchStyle>(groupofTchstyle);
                    break;
                case "EnVCGroupOfView":
                    REnVCGroupOfView groupofview = JsonConvert.DeserializeObject<REnVCGroupOfView>(obj);
                    groupofview.SolutionId = _CuurentId;
                    BizLogic.DbHelper.AddForTransaction<REnVCGroupOfView>(groupofview);
                    break;

                case "EnVCEntityRelation":
                    REnVCEntityRelation entityrelation = JsonConvert.DeserializeObject<REnVCEntityRelation>(obj);
                    entityrelation.SolutionId = _CuurentId;
                    BizLogic.DbHelper.AddForTransaction<REnVCEntityRelation>(entityrelation);
                    break;
                // These base-data cases are reached only when a caller passes these table names;
                // each one follows the same deserialize, re-key and add pattern.
                case "EnVCGrade":
                    REnVCGrade grade = JsonConvert.DeserializeObject<REnVCGrade>(obj);
                    grade.SolutionId = _CuurentId;
                    BizLogic.DbHelper.AddForTransaction<REnVCGrade>(grade);
                    break;
                case "EnVCTeacher":
                    REnVCTeacher teacher = JsonConvert.DeserializeObject<REnVCTeacher>(obj);
                    teacher.SolutionId = _CuurentId;
                    BizLogic.DbHelper.AddForTransaction<REnVCTeacher>(teacher);
                    break;
                case "EnVCResource":
                    REnVCResource Resource = JsonConvert.DeserializeObject<REnVCResource>(obj);
                    Resource.SolutionId = _CuurentId;
                    BizLogic.DbHelper.AddForTransaction<REnVCResource>(Resource);
                    break;
                case "EnVCClassroom":
                    REnVCClassroom classroom = JsonConvert.DeserializeObject<REnVCClassroom>(obj);
                    classroom.SolutionId = _CuurentId;
                    BizLogic.DbHelper.AddForTransaction<REnVCClassroom>(classroom);
                    break;
                case "EnVCArea":
                    REnVCArea areadata = JsonConvert.DeserializeObject<REnVCArea>(obj);
                    areadata.SolutionId = _CuurentId;
                    BizLogic.DbHelper.AddForTransaction<REnVCArea>(areadata);
                    break;
            }
            return true;
        }
    }
}
#pragma warning restore 1591
