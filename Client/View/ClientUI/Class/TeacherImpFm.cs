using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX4.ClientUI.S1_BaseDataImport;
using TorsaRen.Extend;
using View.ClientUI.New.BaseMsg.Imp;

namespace View.ClientUI.Class
{
    /// <summary>
    /// 导入教师: every row of the 教师 sheet is added as a new 教师; rows the engine refuses
    /// (empty or repeated names) are counted as failures.
    /// </summary>
    public class TeacherImpFm : BaseDataImpFm<EtpTeacher>
    {
        public TeacherImpFm()
            : base("教师")
        {
        }

        protected override string AddRow(EtpTeacher etp)
        {
            EnVCTeacher teacher = new EnVCTeacher
            {
                SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                Name = etp.Name == null ? null : etp.Name.Trim(),
                MainSubject = etp.MainSubject,
                Sequence = etp.Sequence
            };
            KeyText<EnVCTeacher> addRst = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.AddTeacher(teacher);
            return addRst.Key != null ? null : etp.Name + ":" + addRst.Text;
        }
    }
}
