using Data.Exam;
using System;
using System.Windows.Forms;
using TorsaRen.Framework.Criterion;
using TorsaRen.Extend;
using CalnoVia.MINEREX4.ClientUI;

namespace View.ClientUI.New.Exam
{
    public class ExamRoomHelper
    {
        /// <summary>
        /// 指定考试班级添加考场
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void AddExamRoomToSquad(string name, long squadId)
        {
            // Trimming first makes the duplicate check and the stored name use the same value, so
            // " A1" and "A1" count as one room.
            name = name.Trim();
            WhereList whereList = new WhereList();
            whereList.Add(new WhereNodeInt("ExamId", VC4WinFmApp.SolutionEngine.Examination.AutoId));
            whereList.Add(new WhereNodeString("Name", name));
            int num = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.QueryExamRoom(whereList).Count;
            // Any existing room with this name in the current exam ends the call silently,
            // whatever its class.
            if (num > 0) return;
            EnVCExamRoom examRoomEns = new EnVCExamRoom();
            examRoomEns.ExamId = VC4WinFmApp.SolutionEngine.Examination.AutoId;
            examRoomEns.SolutionId = VC4WinFmApp.SolutionEngine.Solution.SolutionId;
            examRoomEns.Name = name;
            examRoomEns.SquadId = squadId;
            // The result is never read, so callers cannot tell whether the add succeeded.
            KeyText<bool> result = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.AddExamRoom(examRoomEns);
        }
    }
}
