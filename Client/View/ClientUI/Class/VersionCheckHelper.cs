/*
 * Holds client helpers: a startup version check, a helper that attaches rule-group names to
 * teachers, a display wrapper for teacher special rules, and two row types whose attributes map
 * properties to spreadsheet columns. The version check asks a cloud endpoint for the latest
 * release and compares it with the running client version. When the server is newer, it launches
 * an external updater and exits the application. CheckVersion drives this path through
 * CompareVersion, OpenUpdateAPP and GetUpdateArgamList. OpenUpdateAPP reuses one lazily created
 * IniInfo held in a static field.
 */
using Helper;
using Newtonsoft.Json;
using TorsaRen.Extend;
using SwiftKits;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using View.ClientUI.Class.ServerResult;
using View.ClientUI.New;




namespace View.ClientUI.Class
{

    ///<summary>
    ///<para>表示： Class.VersionCheckHelper</para>
    ///<para>摘要： 检查客户端的版本是否符合要求</para>
    /// </summary>
    public class VersionCheckHelper
    {
        /// <summary>
        /// Created on the first call to OpenUpdateAPP and kept for later calls; SetInfo is
        /// reapplied on every call.
        /// </summary>
        private static IniInfo theinitinfo;
        /// <summary>
        /// 检查版本号信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CheckVersion()
        {
            // Deletes .iff files in the current directory whose full path contains TimetableApp;
            // any I/O exception is swallowed so the version check still runs.
            try
            {
                var tempnames = System.IO.Directory.GetFiles(Environment.CurrentDirectory, "*.iff");
                foreach (var tempname in tempnames)
                {
                    if (tempname.Contains("TimetableApp"))
                        System.IO.File.Delete(tempname);
                }
            }
            catch (Exception)
            {


            }
           



            var VERSION = CalnoVia.MINEREX.BizLogic.VCClientAppCommon.ClientAppInfo.ClientAppVersion; 
            // The request path ends with the machine code; a null or empty reply skips the rest of
            // the check without any message.
            string resstr = HttpHelper.HttpGet(Function.Constant.CloudServerUrl + "timetable/cpvc/client/vercheck/"+ Education.Base.MachineCodeHelper.GetMachineCode(), "");
            if (!string.IsNullOrEmpty(resstr))
            {

                // Stays null if deserialization throws, so after that error message the else
                // branch below shows a second failure message.
                ServerResponse<ServerResult.ServerVersionHeader> serverversionreslut = null;
                try
                {
                    serverversionreslut = JsonConvert.DeserializeObject<ServerResponse<ServerResult.ServerVersionHeader>>(resstr);
                }
                catch (Exception)
                {


                    ExUI.ShowErrInfo("从服务器获取版本信息结果异常：" + resstr);
                }
                if (serverversionreslut != null && serverversionreslut.data != null && serverversionreslut.data.release != null)
                {
                    try
                    {
                        // A timestamp that fails to convert only reports the error together with
                        // the raw response; the version comparison still runs.
                        Data.TimeHelper.StartTime = Data.TimeHelper.ToTime(serverversionreslut.data.release.timestamp);
                    }
                    catch (Exception ex)
                    {


                        ExUI.ShowErrInfo(resstr + ex);
                    }
                    
                    var serververarry = serverversionreslut.data.release.version;
                    // Both versions are split on dots into integer parts, e.g. server "2.10.0"
                    // gives [2,10,0] and local "2.9" gives [2,9].
                    var serverversion = serververarry.Split('.').Select((item) => int.Parse(item)).ToArray();
                    var VERSIONARRAY = VERSION.Split('.').Select((item) => int.Parse(item)).ToArray();
                    // Returns when the server version is equal or older, so startup continues; in
                    // the example 10 versus 9 gives 1, so the update path runs.
                    if (CompareVersion(serverversion, VERSIONARRAY) <= 0)
                    {
                        return;
                    }

                    // Passes the local and server version strings and replaces the default CTYPE
                    // with the literal given here.
                    OpenUpdateAPP(VERSION, serververarry,
                   "ClientUDToStart=");

                    // The application exits once an update is needed, after OpenUpdateAPP returns.
                    Application.Exit();
                    return;



                }
                else
                {
                    ExUI.ShowErrInfo("从服务器获取版本信息失败：" + resstr);
                }


            }

        }

        /// <summary>
        /// Returns the sign of the first differing part and treats missing trailing parts as zero,
        /// so [1,2] equals [1,2,0] and [1,3] is greater than [1,2,9].
        /// </summary>
        private static int CompareVersion(int[] left, int[] right)
        {
            for (int i = 0; i < Math.Max(left.Length, right.Length); i++)
            {
                int l = i < left.Length ? left[i] : 0;
                int r = i < right.Length ? right[i] : 0;
                if (l != r)
                    return l.CompareTo(r);
            }
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetUpdateArgamList(params string[] argam)
        {
            // Exactly five values are required, in the order type, server, old version, archive
            // path, new version; a null array or any other count throws ArgumentException.
            if (argam == null || argam.Length != 5)
            {
                throw new ArgumentException("查询参数必须 CTYPE,SERVER,OLD,rar,NEW");
            }

            // The client path placeholder is filled from the application base directory, not from
            // the arguments, so argam[4] fills the sixth placeholder; the trailing switches are
            // fixed.
            return string.Format("CTYPE={0} SERVER={1} OLD={2} rar={3} CLIENTPATH={4} NEW={5} VERSIONURL=\\config\\version.txt DEYALL=1 ALLOWSELFUPDATE=2", argam[0], argam[1], argam[2], argam[3]
                , AppDomain.CurrentDomain.BaseDirectory, argam[4]);


        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OpenUpdateAPP(string oldVersion, string newVersion, string CTYPE = "PAIKE")
        {
            if (theinitinfo == null)
                theinitinfo = new IniInfo();
            // Settings are reloaded from the configured name and type before AddRess is read, and
            // AddRess becomes the SERVER argument.
            theinitinfo.SetInfo(PublicVars.InItName, PublicVars.InItType);
            // The archive path is built from the new version, e.g. 2.10.0 gives
            // /timetable/windows/new/2.10.0.rar.
            var cmd = GetUpdateArgamList(CTYPE, theinitinfo.AddRess, oldVersion, @"/timetable/windows/new/" + newVersion + ".rar", newVersion);


            // The updater is resolved under the application root; if the file is absent, a warning
            // is shown and nothing is launched.
            string exeFullName = SkitPath.TogetherRootPath("更新管理\\客户端自动更新\\Client.Update.exe");
            if (!System.IO.File.Exists(exeFullName))
            {// Client.Update.exe
                MessageBox.Show("缺少客户端自动更新程序，请联系程序员","警告");
                return;
            }



            // Starts the updater with the open verb, the built command line and show command 1;
            // the returned handle is stored but not inspected.
            var preocess = SwiftKits.API.Win32API.ShellExecute(new IntPtr(0), new StringBuilder("open"), new StringBuilder(exeFullName), new StringBuilder(cmd), new StringBuilder(), 1);

        }
    }

    ///<summary>
    ///<para>表示： Class.TeacherGroupHelper</para>
    ///<para>摘要： 教师组辅助类</para>
    /// </summary>	
    public class TeacherGroupHelper
    {
        /// <summary>
        /// 获取带有组名的教师集合
        /// </summary>
        /// <param name="teachers">教师集合</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IList<CalnoVia.MINEREX.Model.EnVCTeacher> GetTeacherGroup(IList<CalnoVia.MINEREX.Model.EnVCTeacher> teachers)
        {
            // All groups defined for teacher rules are fetched once; GetGroupOfRuleEx is then
            // called for every group once per teacher, so the calls grow with teachers times
            // groups.
            var vcGroup = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ListGroupOfRule(typeof(CalnoVia.MINEREX.Model.EnVCTeacher));
            foreach (var teacher in teachers)
            {
                foreach (var vcGroupItem in vcGroup)
                {
                    var vcGroupItemAndEx = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetGroupOfRuleEx(vcGroupItem.AutoId);
                    if (vcGroupItemAndEx.Members.Count(p => p.EntityId == teacher.AutoId) > 0)
                    {
                        // Each matching group prepends a comma, e.g. groups A and B give ",A,B"; a
                        // null GroupNames starts as empty because string concatenation treats null
                        // as empty.
                        teacher.GroupNames +=","+ vcGroupItem.Name;
                    }

                }
                // Outer commas are trimmed, so ",A,B" becomes "A,B"; a teacher in no group ends
                // with an empty string, and the same list with its objects changed in place is
                // returned.
                teacher.GroupNames = teacher.GroupNames == null ? "" : teacher.GroupNames.Trim(',');
            }
            return teachers;
        }
    }
    /// <summary>
    /// Wraps a teacher special rule for display by copying its id and description and joining the
    /// names of its teachers; the constructor leaves ReSequence at zero.
    /// </summary>
    public class TeacherSpecialRule : CalnoVia.MINEREX.Model.IReSequenceEntity
    {
        /// <summary>
        /// 原始教师特殊规定规则
        /// </summary>
        private Data.Rule.EnVCTeacherSpecialRule _Rule;

        public Data.Rule.EnVCTeacherSpecialRule Rule
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _Rule; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _Rule = value; }
        }
        private long _AutoId;

        public long AutoId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _AutoId; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _AutoId = value; }
        }
        private string _Require;

        public string Require
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _Require; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _Require = value; }
        }
        private string _Teachers;

        public string Teachers
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _Teachers; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _Teachers = value; }
        }
        private int _ReSequence;

        public int ReSequence
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ReSequence; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _ReSequence = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TeacherSpecialRule(Data.Rule.EnVCTeacherSpecialRule rule)
        {
            Rule = rule;
            AutoId = rule.AutoId;
            Require = rule.Description;
            // Ids with no matching teacher are skipped; names are joined with a trailing bar, e.g.
            // teachers A and B give "A|B|".
            foreach (var item in rule.ExTeacherIds)
            {
                var tmpTeacher = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.GetTeacher(item);
                if (tmpTeacher != null)
                    Teachers += tmpTeacher.Name + "|";
            }
            // Teachers stays null when no id resolves, so the trim is guarded; otherwise "A|B|"
            // becomes "A|B".
            if(Teachers!=null)
            Teachers = Teachers.Trim('|');
        }
    }
    /// <summary>
    /// Each titled property becomes a column of the teacher plan sheet; IsHead has no column
    /// attribute.
    /// </summary>
    [TorsaRen.Excel.ExcelSheet(Name = "教师课程计划表")]
    public class TeacherSubjectPlan
    {
        [TorsaRen.Excel.ExcelColumn(Title ="教师名称")]
        public string Teacher { get; set; }
        [TorsaRen.Excel.ExcelColumn(Title = "年级专业")]
        public string GradeName { get; set; }
        [TorsaRen.Excel.ExcelColumn(Title = "班级全称")]
        public string SquadName { get; set; }
        [TorsaRen.Excel.ExcelColumn(Title = "课程名称")]
        public string SubjectName { get; set; }
        [TorsaRen.Excel.ExcelColumn(Title = "每周节数")]
        public string LessonActCount { get; set; }
        [TorsaRen.Excel.ExcelColumn(Title = "连堂次数")]
        public string DblLessonActCount { get; set; }
        /// <summary>
        /// Typed as object here, while the class plan row uses string for the same column.
        /// </summary>
        [TorsaRen.Excel.ExcelColumn(Title = "单双周")]
        public object OddEvenWeek { get; set; }
        [TorsaRen.Excel.ExcelColumn(Title = "场地要求")]
        public string Classroom { get; set; }
        public bool IsHead { get; set; }
    }
    /// <summary>
    /// Uses the same columns as the teacher plan in the order grade, class, subject, teacher, and
    /// again leaves IsHead without a column.
    /// </summary>
    [TorsaRen.Excel.ExcelSheet(Name = "班级课程计划表")]
    public class SquadSubjectPlan
    {
        [TorsaRen.Excel.ExcelColumn(Title ="年级")]
        public string GradeName { get; set; }
        [TorsaRen.Excel.ExcelColumn(Title ="班级")]
        public string SquadName { get; set; }
        [TorsaRen.Excel.ExcelColumn(Title = "课程名称")]
        public string SubjectName { get; set; }
        [TorsaRen.Excel.ExcelColumn(Title ="任课教师")]
        public string Teacher { get; set; }
        [TorsaRen.Excel.ExcelColumn(Title ="每周节数")]
        public string LessonActCount { get; set; }
        [TorsaRen.Excel.ExcelColumn(Title = "连堂次数")]
        public string DblLessonActCount { get; set; }
        [TorsaRen.Excel.ExcelColumn(Title ="单双周")]
        public string OddEvenWeek { get; set; }
        [TorsaRen.Excel.ExcelColumn(Title = "场地要求")]
        public string Classroom { get; set; }
        public bool IsHead { get; set; }
    }
}
