using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using View.ClientUI.New.BaseMsg.Imp;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonImport_Arrange
{
    /// <summary>
    /// 导入班级标准课: 每行按名称找到班级、科目、教师和教学场所, 作为新课节添加;
    /// 找不到班级或科目, 或引擎拒绝的行计为失败.
    /// </summary>
    internal class LessonImpFm : BaseDataImpFm<EtpUnitaryLesson>
    {
        public LessonImpFm()
            : base("课程")
        {
        }

        protected override string AddRow(EtpUnitaryLesson etp)
        {
            DataProviderBaseData baseData = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData();
            EnVCSquad squad = baseData.TryGetSquad(etp.SquadName);
            if (squad == null)
                return etp.SquadName + ":班级不存在";
            EnVCSubject subject = baseData.TryGetSubject(etp.SubjectName);
            if (subject == null)
                return etp.SquadName + "," + etp.SubjectName + ":科目不存在";
            EnVCTeacher teacher = string.IsNullOrEmpty(etp.TeacherName) ? null : baseData.TryGetTeacher(etp.TeacherName);
            EnVCClassroom classroom = string.IsNullOrEmpty(etp.ClassroomName) ? null : baseData.TryGetClassroom(etp.ClassroomName);
            EnVCLesson lesson = new EnVCLesson
            {
                SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                CombinedKind = LessonCombinedKind.Standard,
                Squad1Id = squad.AutoId,
                Subject1Id = subject.AutoId,
                Teacher1Id = teacher == null ? 0 : teacher.AutoId,
                Classroom1Id = classroom == null ? 0 : classroom.AutoId,
                LessonActCount = etp.LessonActCount,
                DblLessonActCount = etp.DblLessonActCount
            };
            KeyText<EnVCLesson> addRst = VC4WinFmApp.SolutionEngine.LessonMng.AddLesson(lesson);
            return addRst.Key != null ? null : etp.SquadName + "," + etp.SubjectName + ":" + addRst.Text;
        }
    }
}
