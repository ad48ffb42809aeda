/*
 * Holds one class group's lesson plan together with a time grid recording which lesson fills each
 * slot. SetModified compares the plan with saved lessons keyed by AutoId and sets IsModified when
 * any time or lock state differs. SchActEqualJustSolution checks the plan and the grid against
 * each other in both directions. It returns false with a reason at the first mismatch.
 */
using System.Collections.Generic;
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX4.ScheduleMng {
    /// <summary>
    /// 班级课程状况表
    /// </summary>
    public class ADtSquadSchedule {
        EnVCSquad it;
        /// <summary>
        /// 班级信息
        /// </summary>
        public EnVCSquad Squad { get => it; set => it = value; }

        bool iu;
        /// <summary>
        /// 是否有调整
        /// </summary>
        public bool IsModified { get => iu; set => iu = value; }

        IList<EnVCLessonActEgn> iv;
        /// <summary>
        /// 班级教学计划
        /// </summary>
        public IList<EnVCLessonActEgn> ActList { get => iv; set => iv = value; }

        VcTimeMatrix<EnVCLessonActEgn> iw;
        /// <summary>
        /// 课表矩阵
        /// </summary>
        public VcTimeMatrix<EnVCLessonActEgn> Matrix { get => iw; set => iw = value; }

        /// <summary>
        /// 初始化
        /// </summary>
        public ADtSquadSchedule(VcSolution solution) {
            this.ActList = new List<EnVCLessonActEgn>();
            // The grid is built from the solution passed in here, while SchActEqualJustSolution
            // checks enabled times against whatever solution it is given.
            this.Matrix = new VcTimeMatrix<EnVCLessonActEgn>(solution);
        }

        /// <summary>
        /// 判断是否调整过
        /// </summary>
        internal void SetModified(IDictionary<long,EnVCLessonAct> dic) {
            foreach (var a in ActList) {
                // Lessons missing from the dictionary are skipped, so they alone never set
                // IsModified.
                if (dic.ContainsKey(a.AutoId)) {
                    var n = dic[a.AutoId];
                    if (a.TimeValue != n.TimeValue || a.IsLocked != n.IsLocked) {
                        this.IsModified = true;
                        // The first differing lesson is enough, so the scan stops there.
                        return;
                    }
                }
            }
            // Reached only when no lesson differs, which includes an empty ActList.
            this.IsModified = false;
        }

        /// <summary>
        /// 是否与调整渲染详情一致
        /// </summary>
        internal TorsaRen.Extend.KeyText<bool> SchActEqualJustSolution(VcSolution solution) {
            foreach(var a in this.ActList) {
                // Unscheduled lessons are not looked up in the grid here; the second loop rejects
                // them if they occupy a slot.
                if (!a.IsInSchedule) continue;
                if (!solution.TimeIsEnabled(a.Time, a.IsDblAct)) return new TorsaRen.Extend.KeyText<bool>(false, "有不可用时间");
                // A single lesson at slot t must hold t; a double lesson must also hold
                // t.GetNext(). Anything else falls through to the mismatch result.
                if (this.Matrix[a.Time] == a) {
                    if (!a.IsDblAct) continue;
                    if (this.Matrix[a.Time.GetNext()] == a) continue;
                }
                return new TorsaRen.Extend.KeyText<bool>(false, "课表时间与渲染设置不一致");
            }
            foreach(var a in this.Matrix) {
                if (a.Value == null) continue;
                if (!a.Value.IsInSchedule) return new TorsaRen.Extend.KeyText<bool>(false, "有课程不在课表里");
                // A slot whose time differs from its lesson's start is only valid as the second
                // half of a double lesson, for example a lesson starting at t found in the slot
                // t.GetNext().
                if (a.Value.Time != a.Time) {
                    if (!a.Value.IsDblAct) return new TorsaRen.Extend.KeyText<bool>(false, "有单次课占用双次课时间");
                    if (a.Value.Time.GetNext() != a.Time) return new TorsaRen.Extend.KeyText<bool>(false, "有双次课时间相隔不一致");
                }
            }
            // Success carries only true, with no message.
            return new TorsaRen.Extend.KeyText<bool>(true);
        }
    }
}
