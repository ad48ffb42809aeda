/*
 * Builds display data for teacher screens. TeacherMsgHelper fills each teacher's subject text and
 * group text from the solution engine's lessons, subjects and rule groups.
 * TeacherScreeningSpecialRule turns a screening rule entity into a row whose teacher names are
 * joined by '|'. TempAdjustHelper collects a temporary change act together with the chain of acts
 * linked to it by time values. VcTeacherLsnCountItem is a per-teacher row whose attributed
 * properties become grid and Excel columns; its TeacherGroup column only reads GroupNames, which
 * InitTeacherGroup sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using Data;
using Data.Rule;

using SwiftKits;
using TorsaRen.Excel;
using TorsaRen.Framework.GridBind;
using View.ClientUI;
using System.Collections;
using System.Runtime.CompilerServices;

namespace View.ClientUI.Class
{
    /// <summary>
    /// Static helpers that write the derived text fields NowSubject and GroupNames onto the teacher
    /// entities passed in, changing those entities in place.
    /// </summary>
    public class TeacherMsgHelper
    {

        #region 教师实体 科目、科目组赋值

        /// <summary>
        /// 初始教师的科目
        /// </summary>
        /// <param name="list2"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitTeacherSubject(IList<EnVCTeacher> list2)
        {
            // The lesson list is fetched once, outside the loop, and every teacher in the list
            // reuses it.
            var allLessons = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson();
            foreach (var teacher in list2)
            {
                // Collects the distinct subject ids of every lesson whose teacher id list holds
                // this teacher. For example, lesson A (teachers 5; subjects 1, 2) and lesson B
                // (teachers 5, 7; subject 2) give teacher 5 the ids {1, 2}.
                var lessons = allLessons
                    .Where(w => w.ExTeacherIdList.Contains(teacher.AutoId))
                    .SelectMany(s => s.ExSubjectIdList).Distinct().ToList();
                // Names come out in the order of the subject list, not the lesson order. A teacher
                // with no lessons matches no subject and ends with an empty string.
                var subNames = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject()
                    .Where(w => lessons.Contains(w.AutoId))
                    .Select(s => s.Name);
                // The names are joined with commas, giving text such as "Math,Physics".
                var subN = string.Join(",", subNames.ToArray());
                teacher.NowSubject = subN;
            }
        }

        /// <summary>
        /// 初始教师的分组
        /// </summary>
        /// <param name="list2"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitTeacherGroup(IList<EnVCTeacher> list2)
        {
            // Only groups of rules for the teacher entity type are read, once for the whole list.
            var allGroup = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ListGroupOfRule(typeof(EnVCTeacher));

            foreach (var teacher in list2)
            {
                // Reset first so a repeated call rebuilds the text instead of appending to old
                // names.
                teacher.GroupNames = null;
                foreach (var item in allGroup)
                {
                    // The extended group is fetched for every group and every teacher, so the
                    // number of calls is teachers times groups.
                    var itemEx = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetGroupOfRuleEx(item.AutoId);
                    // Appending to null yields a leading comma: null + "," + "G1" gives ",G1", and
                    // a second match gives ",G1,G2".
                    if (itemEx.Members.Count(c => c.EntityId == teacher.AutoId) > 0)
                        teacher.GroupNames = teacher.GroupNames + "," + item.Name;
                }
                // The trim strips the leading comma, so ",G1,G2" becomes "G1,G2". A teacher in no
                // group keeps null, which becomes "".
                teacher.GroupNames = teacher.GroupNames == null ? "" : teacher.GroupNames.Trim(',');
            }
        }

        #endregion

    }

    /// <summary>
    /// Display row for one teacher screening special rule, built only through the constructor from
    /// the stored entity.
    /// </summary>
    public class TeacherScreeningSpecialRule : IReSequenceEntity
    {
        #region  Model

        /// <summary>
        /// The underlying entity is kept so code holding the row can still reach the stored rule.
        /// </summary>
        private EnVCTeacherScreeningSpecialRule rule;
        /// <summary>
        /// 对应的数据库规则实体
        /// </summary>
        public EnVCTeacherScreeningSpecialRule Rule
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return rule;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                rule = value;
            }
        }

        private long autoId;
        /// <summary>
        /// AutoId
        /// </summary>
        public long AutoId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return autoId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                autoId = value;
            }
        }

        private string require;
        /// <summary>
        /// Require
        /// </summary>
        public string Require
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return require;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                require = value;
            }
        }

        private string teachers;
        /// <summary>
        /// Teachers
        /// </summary>
        public string Teachers
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return teachers;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                teachers = value;
            }
        }

        /// <summary>
        /// The constructor never sets this, so it stays 0 until the caller numbers the rows.
        /// </summary>
        private int reSequence;
        /// <summary>
        /// 排序号
        /// </summary>
        public int ReSequence
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return reSequence;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                reSequence = value;
            }
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TeacherScreeningSpecialRule( 
            EnVCTeacherScreeningSpecialRule rule)
        {
            this.Rule = rule; 

           // The row id and the requirement text are copied from the entity's AutoId and
           // Description.
           this.AutoId = rule.AutoId;
           this.Require = rule.Description;
           // Teachers starts as null, and null + "Li|" gives "Li|". Ids that the teacher lookup
           // returns null for are skipped.
           foreach (var t in rule.ExTeacherIds)
           {
               var teacher = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.GetTeacher(t);
               if (teacher != null)
                   this.Teachers += teacher.Name + "|";
           }
           // If no id resolved, Teachers stays null. Otherwise the trailing separator is trimmed,
           // so "Li|Wang|" becomes "Li|Wang".
           if (this.Teachers != null)
               this.Teachers = this.Teachers.Trim('|');
        }
    }

    /// <summary>
    /// Extension method that works out which temporary change acts must be removed together with a
    /// given one.
    /// </summary>
    public static class TempAdjustHelper
    {
        /// <summary>
        /// 获取要删除的记录
        /// </summary>
        /// <param name="source"></param>
        /// <param name="act"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<EnVCTempChangeAct> GetDeleteList(this List<EnVCTempChangeAct> source, EnVCTempChangeAct act)
        {
            // The given act is always the first entry, even if source does not contain it.
            var list = new List<EnVCTempChangeAct>();
            list.Add(act);
            // Works on a copy, so the removals below never change the caller's list.
            var rsource = source.ToList();
            rsource.Remove(act);
            // With no other acts there is nothing linked, so only the act itself is returned.
            if (rsource.Count == 0)
                return list;
            //将该节课时的所有临时调课操作都找出来
            var list1 = rsource.Where(item => item.TimeOldValue == act.TimeNewValue
                || item.TimeNewValue == act.TimeOldValue).ToList();
            //需要删除的记录就放在list里了，其余记录在不再rsource中
            foreach (var item in list1)
                rsource.Remove(item);

            // Each linked act is expanded recursively against rsource, which no longer holds act
            // or list1. For example, act moves T1 to T2, X moves T2 to T3 and Y moves T3 to T4: X
            // matches act here, then Y matches X in the recursive call, giving [act, X, Y].
            if (list1.Count() > 0)
            {
                foreach (var item in list1)
                    list.AddRange(TempAdjustHelper.GetDeleteList(rsource, item));
            }
            return list;
        }
    }

    /// <summary>
    /// 教师课时明细（班级工作量统计投影显示
    /// </summary>
    public class VcTeacherLsnCountItem : IReSequenceEntity
    {
        #region 与EnCountTeacher相同的属性

        /// <summary>
        /// The row's teacher; AutoId, TeacherName and TeacherGroup all read from it.
        /// </summary>
        private CalnoVia.MINEREX.Model.EnVCTeacher teacher;
        /// <summary>
        /// 教师实体
        /// </summary>
        public CalnoVia.MINEREX.Model.EnVCTeacher Teacher
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return teacher;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                teacher = value;
            }
        }

        /// <summary>
        /// Row number shown as the first column in both the grid and the Excel export.
        /// </summary>
        private int reSequence;
        /// <summary>
        /// 排序
        /// </summary>
        [ExcelColumn(Title = "序号")]
        [GridBindColumn(Title = "序号")]
        public int ReSequence
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return reSequence;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                reSequence = value;
            }
        }

        /// <summary>
        /// AutoId
        /// </summary>
        public long AutoId
        {
            // With no teacher the id is 0 rather than an exception.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (Teacher != null)
                    return Teacher.AutoId;
                return 0L;
            }
        }

        /// <summary>
        /// 教师名称
        /// </summary>
        [ExcelColumn(Title = "教师名称")]
        [GridBindColumn(Title = "教师名称")]
        public string TeacherName
        {
            // With no teacher the name column is null.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (Teacher != null)
                    return Teacher.Name;
                return null;
            }
        }
        /// <summary>
        /// 显示教师分组
        /// </summary>
      
        [GridBindColumn(Title = "学科组")]
        [ExcelColumn(Title = "学科组")]
        public string TeacherGroup
        {
            // Shows the comma-joined GroupNames that InitTeacherGroup builds; it stays null until
            // that runs or when no teacher is set.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            {
                if (Teacher != null)
                    return Teacher.GroupNames;
                return null;
            }
        }
        
        /// <summary>
        /// Set by the caller and stored here; it is separate from the teacher's NowSubject.
        /// </summary>
        private string subjectName;
        /// <summary>
        /// 授课科目名称列表
        /// </summary>
        [ExcelColumn(Title = "授课科目")]
        [GridBindColumn(Title = "授课科目")]
        public string SubjectName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return subjectName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                subjectName = value;
            }
        }

        /// <summary>
        /// This and the following counts are floats, so fractional lesson counts can be held and
        /// displayed.
        /// </summary>
        private float commonCount;
        /// <summary>
        /// 正课节数
        /// </summary>
        [ExcelColumn(Title = "正课节数")]
        [GridBindColumn(Title = "正课节数")]
        public float CommonCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return commonCount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                commonCount = value;
            }
        }

        private float daiKeCount;
        /// <summary>
        /// 代课节数
        /// </summary>
        [ExcelColumn(Title = "代课节数")]
        [GridBindColumn(Title = "代课节数")]
        public float DaiKeCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return daiKeCount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                daiKeCount = value;
            }
        }

        private float noonCount;
        /// <summary>
        /// 午读节数
        /// </summary>
        [ExcelColumn(Title = "午读节数")]
        [GridBindColumn(Title = "午读节数")]
        public float NoonCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return noonCount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                noonCount = value;
            }
        }

        private float morningCount;
        /// <summary>
        /// 早自习节数
        /// </summary>
        [ExcelColumn(Title = "早自习节数")]
        [GridBindColumn(Title = "早自习节数")]
        public float MorningCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return morningCount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                morningCount = value;
            }
        }

        private float nightCount;
        /// <summary>
        /// 晚自习节数
        /// </summary>
        [ExcelColumn(Title = "晚自习节数")]
        [GridBindColumn(Title = "晚自习节数")]
        public float NightCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return nightCount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                nightCount = value;
            }
        }

        /// <summary>
        /// Stored as given; nothing in this class sums the other counts into it.
        /// </summary>
        private float lessonCount;
        /// <summary>
        /// 教师周课时总数
        /// </summary>
        [ExcelColumn(Title = "周课时总数")]
        [GridBindColumn(Title = "周课时总数")]
        public float LessonCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return lessonCount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                lessonCount = value;
            }
        }
        #endregion

        /// <summary>
        /// Raw weight; it has no column attributes, so only WeightStr is shown or exported.
        /// </summary>
        private double weight;
        /// <summary>
        /// 加权数
        /// </summary>
        public double Weight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return weight;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                weight = value;
            }
        }
        /// <summary>
        /// 显示用的加权数
        /// </summary>
        [ExcelColumn(Title = "加权数")]
        [GridBindColumn(Title = "加权数")]
        public string WeightStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Rounds to three decimals, then drops trailing zeros and a bare point: 1.5 gives
                // "1.500" then "1.5", and 2 gives "2.000", then "2.", then "2".
                return Weight.ToString("F3").TrimEnd('0').TrimEnd('.');
            }
        }
    }
}
