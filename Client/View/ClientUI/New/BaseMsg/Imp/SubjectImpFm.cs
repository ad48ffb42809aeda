using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX4.ClientUI.S1_BaseDataImport;
using TorsaRen.Extend;

namespace View.ClientUI.New.BaseMsg.Imp
{
    /// <summary>
    /// 导入科目: every row of the 科目 sheet is added as a new 科目; rows the engine refuses
    /// (empty or repeated names) are counted as failures.
    /// </summary>
    public class SubjectImpFm : BaseDataImpFm<EtpSubject>
    {
        public SubjectImpFm()
            : base("科目")
        {
        }

        protected override string AddRow(EtpSubject etp)
        {
            EnVCSubject subject = new EnVCSubject
            {
                SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                Name = etp.Name == null ? null : etp.Name.Trim(),
                ShortName = etp.ShortName,
                Sequence = etp.Sequence
            };
            KeyText<EnVCSubject> addRst = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.AddSubject(subject);
            return addRst.Key != null ? null : etp.Name + ":" + addRst.Text;
        }
    }
}
