/*
 * Gathers the lesson-side data of a schedule from an ISlnDataReader into one serializable object
 * and can make a copy of it. The loading constructor first fills the lists, then either lays the
 * temporary changes onto the lesson acts or clears their temporary mark, then links custom acts to
 * lesson acts by id, and finally reads category times, manager and area relations, and meetings.
 * Clone builds new lists from each item's Clone, so a copy and its source hold no list object in
 * common.
 */
using System;
using System.Collections.Generic;

using TorsaRen.Extend;

namespace CalnoVia.MINEREX.Model
{
    [Serializable]
    public class DataContainerLesson
    {
        public List<EnVCLessonCategory> LessonCategoryList { get; set; }
        public List<EnVCGradeLesson> GradeLessonList { get; set; }
        public List<EnVCLesson> LessonList { get; set; }
        public List<EnVCPreSchedule> PreScheduleList { get; set; }
        public List<EntityLock> EntityLockList { get; set; }
        public List<EnVCLessonAct> LessonActList { get; set; }
        public IList<Data.EnVCTempChangeAct> TempChangeActs { get; set; }
        public IList<EnVCCustomAct> CustomActs { get; set; }
        /// <summary>
        /// 课程类型的时间，可以通过上课意愿，使用它计算出每种课程类型的上课次数
        /// </summary>
        public List<EntityTimes> LsnCtgyTimesList { get; set; }
        /// <summary>
        /// 班级管理员、设备管理员、教室管理员
        /// </summary>
        public List<EntityRelation> EntityManagerList { get; set; }
        public List<EntityRelation> AreaLsnRelationList { get; set; }
        public List<EnVCMeetingEx> MeetingList { get; set; }
        /// <summary>
        /// Leaves every list null; Clone starts from this and fills only the lists that are
        /// non-null in the source.
        /// </summary>
        public DataContainerLesson()
        {
        }
        /// <summary>
        /// The reader must be non-null. IsAdJust chooses between applying the temporary changes to
        /// the lesson acts and clearing every act's IsTemp flag.
        /// </summary>
        public DataContainerLesson(ISlnDataReader reader, bool IsAdJust)
        {
            LessonCategoryList = reader.ListLessonCategory().ToList();
            GradeLessonList = reader.ListGradeLesson().ToList();
            LessonList = reader.ListLesson().ToList();
            PreScheduleList = reader.ListPreSchedule().ToList();
            EntityLockList = reader.ListEntityLock().ToList();
            TempChangeActs = reader.ListTempChangeAct().ToList();
            CustomActs = reader.ListCustomAct().ToList();
            // Lesson acts are read before the two matching passes below, which look up acts by
            // AutoId in this list.
            LessonActList = reader.ListLessonAct().ToList();
            // Without the flag no change is applied, and every lesson act gets IsTemp set to
            // false.
            if (IsAdJust)
            {
                // Changes are visited in Type order, and within one Type in the reader's order.
                // Each applied change rewrites TimeValue, so a later change for the same act
                // applies only if its TimeOldValue equals the updated time: an act at 5 with
                // change A 5→8 and then change B 8→10 ends at 10 with TempAct = B, while another
                // change expecting 5 is skipped.
                foreach (var temp in TempChangeActs.OrderBy(item => item.Type))
                {
                    EnVCLessonAct target = LessonActList.FirstOrDefault(item => item.AutoId == temp.ActId);
                    if (target == null) continue;
                    // A 代课 change is skipped when any other 代课 change names the same act;
                    // ReferenceEquals keeps a change from matching itself. With two such changes
                    // on one act, neither one applies.
                    if (temp.Type == Data.TempActType.代课 && TempChangeActs.Any(item => !ReferenceEquals(item, temp) && item.Type == Data.TempActType.代课 && item.ActId == temp.ActId)) continue;
                    // The change applies only while the act is still at the time the change was
                    // recorded against.
                    if (temp.TimeOldValue != target.TimeValue) continue;
                    target.TimeValue = (int)temp.TimeNewValue;
                    target.IsTemp = true;
                    target.TempType = temp.Type;
                    target.TempSubjectId = temp.SubjectId;
                    target.TempTeacherId = temp.TeacherId;
                    // The change object itself is kept on the act next to the copied type, subject
                    // and teacher values.
                    target.TempAct = temp;
                }
            }
            else
                LessonActList.ForEach(item => item.IsTemp = false); 

            // Each custom act writes its AutoId into the CustomId of the lesson act it names.
            // Customs with no matching act are ignored, and when several name the same act, the
            // last one in the list wins.
            if (CustomActs.Count != 0)
            {
                foreach (EnVCCustomAct custom in CustomActs)
                {
                    EnVCLessonAct curr = LessonActList.FirstOrDefault(item => item.AutoId == custom.ActId);
                    if (curr == null) continue;
                    curr.CustomId = custom.AutoId;
                }
            }

            LsnCtgyTimesList = reader.ListEntityTime(new EntityTimeCellKind[] { EntityTimeCellKind.LsnCategoryTime }).ToList();
            // Classroom, resource and squad manager relations are fetched in one call and kept
            // together in one list.
            EntityManagerList = reader.ListEntityRelation(new EntityRelationKind[] { EntityRelationKind.ClassroomManger, EntityRelationKind.ResourceManger, EntityRelationKind.SquadManger, }).ToList();
            AreaLsnRelationList = reader.ListEntityRelation(new EntityRelationKind[] { EntityRelationKind.AreaLsn, }).ToList();
            // Meeting acts and meeting teachers are read once here and then split up per meeting
            // in the loop below.
            var meetingActList = reader.ListMeetingAct();
            var meetingTeacherList = reader.ListMeetingTeacher();
            MeetingList = new List<EnVCMeetingEx>();
            foreach (var meeting in reader.ListMeeting())
            {
                // Each meeting's times and member teacher ids come from the rows whose MeetingId
                // equals that meeting's AutoId.
                var tempActList = meetingActList.Select(x => x.MeetingId == meeting.AutoId, x => x.Time).ToList();
                var memberList = meetingTeacherList.Select(x => x.MeetingId == meeting.AutoId, x => x.TeacherId).ToList();

                MeetingList.Add(new EnVCMeetingEx(meeting) { ExTimes = tempActList, ExMembeies = memberList });
            }
        }

        /// <summary>
        /// A null list in the source stays null in the copy. Every other list, temporary changes
        /// and custom acts included, is rebuilt item by item from Clone.
        /// </summary>
        public DataContainerLesson Clone()
        {
            DataContainerLesson result = new DataContainerLesson();
            if (LessonCategoryList != null)
            {
                result.LessonCategoryList = new List<EnVCLessonCategory>();
                foreach (EnVCLessonCategory item in LessonCategoryList)
                    result.LessonCategoryList.Add(item.Clone());
            }
            if (GradeLessonList != null)
            {
                result.GradeLessonList = new List<EnVCGradeLesson>();
                foreach (EnVCGradeLesson item in GradeLessonList)
                    result.GradeLessonList.Add(item.Clone());
            }
            if (LessonList != null)
            {
                result.LessonList = new List<EnVCLesson>();
                foreach (EnVCLesson item in LessonList)
                    result.LessonList.Add(item.Clone());
            }
            if (PreScheduleList != null)
            {
                result.PreScheduleList = new List<EnVCPreSchedule>();
                foreach (EnVCPreSchedule item in PreScheduleList)
                    result.PreScheduleList.Add(item.Clone());
            }
            if (EntityLockList != null)
            {
                result.EntityLockList = new List<EntityLock>();
                foreach (EntityLock item in EntityLockList)
                    result.EntityLockList.Add(item.Clone());
            }
            if (LessonActList != null)
            {
                result.LessonActList = new List<EnVCLessonAct>();
                foreach (EnVCLessonAct item in LessonActList)
                    result.LessonActList.Add(item.Clone());
            }
            if (LsnCtgyTimesList != null)
            {
                result.LsnCtgyTimesList = new List<EntityTimes>();
                foreach (EntityTimes item in LsnCtgyTimesList)
                    result.LsnCtgyTimesList.Add(item.Clone());
            }
            if (EntityManagerList != null)
            {
                result.EntityManagerList = new List<EntityRelation>();
                foreach (EntityRelation item in EntityManagerList)
                    result.EntityManagerList.Add(item.Clone());
            }
            if (AreaLsnRelationList != null)
            {
                result.AreaLsnRelationList = new List<EntityRelation>();
                foreach (EntityRelation item in AreaLsnRelationList)
                    result.AreaLsnRelationList.Add(item.Clone());
            }
            if (MeetingList != null)
            {
                result.MeetingList = new List<EnVCMeetingEx>();
                foreach (EnVCMeetingEx item in MeetingList)
                    result.MeetingList.Add(item.Clone());
            }
            if (TempChangeActs != null)
            {
                result.TempChangeActs = new List<Data.EnVCTempChangeAct>();
                foreach (Data.EnVCTempChangeAct item in TempChangeActs)
                    result.TempChangeActs.Add(item.Clone());
            }
            if (CustomActs != null)
            {
                result.CustomActs = new List<EnVCCustomAct>();
                foreach (EnVCCustomAct item in CustomActs)
                    result.CustomActs.Add(item.Clone());
            }
            return result;
        }
    }
}
