/*
 * Builds lookup indexes over a lesson data container once, in the constructor, and then answers
 * lookups from them. Grade lessons, lessons and lesson acts are keyed by AutoId. Reverse indexes
 * are built for entity to lessons, entity to manager, manager to managed entities, category id to
 * time set, and classroom or teacher to meetings. A null source list leaves its index empty, so
 * the lookups return null on a miss instead of throwing. Lesson categories are not indexed: both
 * category lookups scan Data.LessonCategoryList on every call.
 */
using System.Collections.Generic;

using TorsaRen.Extend;

namespace CalnoVia.MINEREX.Model
{
    public class DataProviderLesson
    {
        //课程模块数据生成器
        public DataProviderLesson(DataContainerLesson dataContainer, bool cloneEntity)
        {
            // When cloneEntity is true, Data and every index built below come from the result of
            // Clone(), not from the caller's container.
            this.Data = cloneEntity
                ? dataContainer.Clone()
                : dataContainer;

            //年级-课程
            GradeLsnDict = (Data.GradeLessonList == null)
                ? new SortedDictionary<long, EnVCGradeLesson>()
                : Data.GradeLessonList.TryToDictionary(x => x.AutoId);
            //课程
            LsnDict = (Data.LessonList == null)
                ? new SortedDictionary<long, EnVCLesson>()
                : Data.LessonList.TryToDictionary(x => x.AutoId);
            //课时
            LsnActDict = (Data.LessonActList == null)
                ? new SortedDictionary<long, EnVCLessonAct>()
                : Data.LessonActList.TryToDictionary(x => x.AutoId);

            //建立 实体–课程 索引
            EntityLessonDict = new Dictionary<EntityIdf, IList<EnVCLesson>>();
            // Each lesson is appended to the list of every entity its EachEntity yields. For
            // example, a lesson L yielding teacher T and classroom R gives T -> [L] and R -> [L].
            // If the same entity is yielded twice for a lesson, that lesson appears twice in the
            // entity's list.
            if (Data.LessonList != null)
            {
                foreach (var lesson in Data.LessonList)
                {
                    foreach (var entity in lesson.EachEntity())
                    {
                        if (EntityLessonDict.ContainsKey(entity))
                            EntityLessonDict[entity].Add(lesson);
                        else
                            EntityLessonDict.Add(entity, new List<EnVCLesson>() { lesson });
                    }
                }
            }

            //建立 实体-管理者 索引
            EntityManagerDict = new SortedDictionary<EntityIdf, EntityIdf>();
            ManagerOfDict = new SortedDictionary<EntityIdf, IList<EntityIdf>>();
            // Only relations whose To is non-null and HasValue are indexed. EntityManagerDict
            // keeps the first manager seen for each From, while ManagerOfDict appends every From.
            // For example, A->M1 followed by A->M2 gives EntityManagerDict[A] = M1, but A is
            // listed under both M1 and M2.
            if (Data.EntityManagerList != null)
            {
                IList<EntityIdf> slaveList;
                foreach (var mr in Data.EntityManagerList)
                {
                    if (mr.To != null && mr.To.HasValue)
                    {
                        if (!EntityManagerDict.ContainsKey(mr.From))
                            EntityManagerDict.Add(mr.From, mr.To);

                        if (!ManagerOfDict.TryGetValue(mr.To, out slaveList))
                        {
                            slaveList = new List<EntityIdf>();
                            ManagerOfDict.Add(mr.To, slaveList);
                        }
                        slaveList.Add(mr.From);
                    }
                }
            }

            //课程分类授课时间集
            LsnCtgyTimeSetDict = new SortedDictionary<long, ISet20<VcTime>>();
            if (Data.LsnCtgyTimesList != null)
            {
                foreach (var fet in Data.LsnCtgyTimesList)
                {
                    // Keyed by the category's EntityId alone. The first entry for an id wins, and
                    // later entries with the same id are ignored.
                    if (!LsnCtgyTimeSetDict.ContainsKey(fet.Entity.EntityId))
                        LsnCtgyTimeSetDict.Add(fet.Entity.EntityId, new RBTreeSet20<VcTime>(fet.Values));
                }
            }

            //会议课 字典
            MeetingDict = new SortedDictionary<long, EnVCMeetingEx>();
            EntityMeetingDict = new SortedDictionary<EntityIdf, IList<EnVCMeetingEx>>();
            // SortedDictionary.Add throws ArgumentException if two meetings share an AutoId, so
            // meeting ids must be unique.
            if (Data.MeetingList != null && Data.MeetingList.Count > 0)
            {
                foreach (var meeting in Data.MeetingList)
                {
                    //课时索引
                    MeetingDict.Add(meeting.AutoId, meeting);

                    // Gathers the identities a meeting occupies: the classroom only when
                    // ClassroomId is positive, and every member as a teacher identity. The meeting
                    // is then appended to each identity's list.
                    var entityIdfSet = new HashSet20<EntityIdf>();

                    //教室
                    if (meeting.ClassroomId>0)
                        entityIdfSet.Add(new EntityIdf(typeof(EnVCClassroom), meeting.ClassroomId));

                    //参与者
                    if (meeting.ExMembeies != null && meeting.ExMembeies.Count > 0)
                    {
                        foreach (var item in meeting.ExMembeies)
                        {
                            entityIdfSet.Add(new EntityIdf(typeof(EnVCTeacher), item));
                        }
                    }


                    //实体索引
                    foreach (var entityIdf in entityIdfSet)
                    {
                        IList<EnVCMeetingEx> dblList;
                        if (EntityMeetingDict.TryGetValue(entityIdf, out dblList))
                            dblList.Add(meeting);
                        else
                        {
                            dblList = new List<EnVCMeetingEx>() { meeting };
                            EntityMeetingDict.Add(entityIdf, dblList);
                        }
                    }
                }
            }
        }

        // 课程相关
        #region
        public DataContainerLesson Data { get; private set; }
        /// <summary>
        /// Filled only in the constructor, and empty when the matching Data list was null.
        /// </summary>
        private IDictionary<long, EnVCGradeLesson> GradeLsnDict { get; set; }
        private IDictionary<long, EnVCLesson> LsnDict { get; set; }
        private IDictionary<long, EnVCLessonAct> LsnActDict { get; set; }
        private IDictionary<long, EnVCMeetingEx> MeetingDict { get; set; }

        /// <summary>
        /// Names are compared after trimming and lower-casing the argument, but the stored names
        /// are only lower-cased. Like the id overload, this overload returns null when
        /// LessonCategoryList is null.
        /// </summary>
        public EnVCLessonCategory TryGetLessonCategory(string name)
        {
            if (Data.LessonCategoryList == null)
                return null;
            name = name.SafeTrim().SafeToLower();
            return Data.LessonCategoryList.FirstOrDefault(x => x.Name.SafeToLower() == name);
        }

        /// <summary>
        /// An empty list returns null, which is the same result a scan with no match would give.
        /// </summary>
        public EnVCLessonCategory TryGetLessonCategory(long id)
        {
            if (Data.LessonCategoryList == null || Data.LessonCategoryList.Count == 0)
                return null;
            else
                return Data.LessonCategoryList.FirstOrDefault(x => x.AutoId == id);
        }

        /// <summary>
        /// Each id lookup in this region returns null for an unknown id, because TryGetValue leaves
        /// the out value at its default.
        /// </summary>
        public EnVCGradeLesson TryGetGradeLesson(long id)
        {
            EnVCGradeLesson result = null;
            GradeLsnDict.TryGetValue(id, out result);
            return result;
        }

        public EnVCLesson TryGetLesson(long id)
        {
            EnVCLesson result = null;
            LsnDict.TryGetValue(id, out result);
            return result;
        }

        public EnVCLessonAct TryGetLessonAct(long id)
        {
            EnVCLessonAct result = null;
            LsnActDict.TryGetValue(id, out result);
            return result;
        }

        public EnVCMeetingEx TryGetMeeting(long id)
        {
            EnVCMeetingEx result = null;
            MeetingDict.TryGetValue(id, out result);
            return result;
        }
        #endregion

        // 实体相关
        #region
        private IDictionary<EntityIdf, IList<EnVCLesson>> EntityLessonDict { get; set; }

        private IDictionary<EntityIdf, EntityIdf> EntityManagerDict { get; set; }
        /// <summary>
        /// Without a baseDataProvider, returns the stored manager identity, or null when the entity
        /// has none. With one, it resolves the manager through TryGetEntity and returns a new
        /// EntityIdf built from the result.
        /// </summary>
        public EntityIdf TryGetManagerByEntity(EntityIdf entity, DataProviderBaseData baseDataProvider)
        {
            EntityIdf managerIdf;
            EntityManagerDict.TryGetValue(entity, out managerIdf);
            if (baseDataProvider != null && managerIdf != null)
                return new EntityIdf(baseDataProvider.TryGetEntity(managerIdf));
            return managerIdf;
        }

        private IDictionary<EntityIdf, IList<EntityIdf>> ManagerOfDict { get; set; }
        /// <summary>
        /// Returns the indexed list itself, or null. When baseDataProvider is given, each element
        /// is replaced in place with an identity rebuilt from TryGetEntity, so the stored list
        /// changes and every later caller sees the rebuilt identities.
        /// </summary>
        public IList<EntityIdf> TryGetManagerOfList(EntityIdf teacherIdf, DataProviderBaseData baseDataProvider)
        {
            IList<EntityIdf> entityList;
            ManagerOfDict.TryGetValue(teacherIdf, out entityList);
            if (baseDataProvider != null && entityList != null && entityList.Count > 0)
            {
                for (int indexOfEntity = 0; indexOfEntity < entityList.Count; indexOfEntity++)
                    entityList[indexOfEntity] = new EntityIdf(baseDataProvider.TryGetEntity(entityList[indexOfEntity]));
            }
            return entityList;
        }


        /// <summary>
        /// 老师作为负责人 或者 参与者
        /// 教室
        /// </summary>
        private IDictionary<EntityIdf, IList<EnVCMeetingEx>> EntityMeetingDict { get; set; }
        /// <summary>
        /// Returns the indexed list itself, so a caller that adds to it also changes what later
        /// lookups return.
        /// </summary>
        public IList<EnVCMeetingEx> TryGetMeetingListByEntity(EntityIdf entity)
        {
            IList<EnVCMeetingEx> result;
            EntityMeetingDict.TryGetValue(entity, out result);
            return result;
        }


        private IDictionary<long, ISet20<VcTime>> LsnCtgyTimeSetDict { get; set; }
        /// <summary>
        /// Returns null when no time set was loaded for the category id.
        /// </summary>
        public ISet20<VcTime> TryGetLsnCtgyTimeSet(long lessonCategoryId)
        {
            if (LsnCtgyTimeSetDict.ContainsKey(lessonCategoryId))
                return LsnCtgyTimeSetDict[lessonCategoryId];
            else
                return null;
        }


        /// <summary>
        /// Returns the shared index list, or null when no lesson involves the entity.
        /// </summary>
        public IList<EnVCLesson> ListLessonByEntity(EntityIdf entity)
        {
            if (EntityLessonDict.ContainsKey(entity))
                return EntityLessonDict[entity];
            else
                return null;
        }
        #endregion
    }
}
