using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX4.ClientUI.S1_BaseDataImport;
using TorsaRen.Extend;

namespace View.ClientUI.New.BaseMsg.Imp
{
    /// <summary>
    /// 导入教室: every row of the 教学场所 sheet is added as a new 教室; rows the engine refuses
    /// (empty or repeated names) are counted as failures.
    /// </summary>
    public class ClassroomImpFm : BaseDataImpFm<EtpClassroom>
    {
        public ClassroomImpFm()
            : base("教室")
        {
        }

        protected override string AddRow(EtpClassroom etp)
        {
            EnVCClassroom classroom = new EnVCClassroom
            {
                SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                Name = etp.Name == null ? null : etp.Name.Trim(),
                Sequence = etp.Sequence,
                TheTypeText = etp.TheTypeText
            };
            KeyText<EnVCClassroom> addRst = VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.AddClassroom(classroom);
            return addRst.Key != null ? null : etp.Name + ":" + addRst.Text;
        }
    }
}
