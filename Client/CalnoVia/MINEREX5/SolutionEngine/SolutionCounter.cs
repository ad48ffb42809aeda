/*
 * Builds lesson-hour tallies for the schedule: one item per subject, one per class and lesson
 * category, and one per teacher and lesson category. All data comes from the LessonMng and
 * BaseDataMng managers of the engine passed to the constructor, and each call builds a new list
 * from them. The three methods share the same counting rules. A lesson in an assemblage is counted
 * only through the member whose AutoId equals the AssemblageId. A lesson that does not run every
 * week adds half. Its acts are split into morning, common, night and noon totals, where a double
 * act weighs 2 and an act that does not run every week weighs 0.5.
 */
using System;
using System.Collections.Generic;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;

namespace  CalnoVia.MINEREX5.SolutionEngine
{
    //统计器
   //专门处理 数据统计工作
   
   //只读类型
   
   //所有的数据 从 DataProvider 获得
   //统计 学科、班级、教师课时 
   //统计内容 分为 每个学科的 总课时，总早自习课时，总普通课课时，总晚自习课时,以及总午间课时。
   //统计内容 分为 每个班级的 总课时，总早自习课时，总普通课课时，总晚自习课时,以及总午间课时。
   //        分为 每个班级的 每个 课程分类的 总课时，总早自习课时，总普通课课时，总晚自习课时,以及总午间课时。
   //统计内容 分为 每个教师的 总课时，总早自习课时，总普通课课时，总晚自习课时,以及总午间课时。
   //        分为 每个教师的 每个 课程分类的 总课时，总早自习课时，总普通课课时，总晚自习课时,以及总午间课时。

    /// <summary>
    /// 解决方案统计器。
    /// </summary>
    public class SolutionCounter
    {
        /// <summary>
        /// Engine that owns the lesson and base-data managers; set only by the constructor.
        /// </summary>
        private ISolutionEngine _thisModule;
        internal ISolutionEngine ThisModule
        {
            get { return _thisModule; }
            private set { _thisModule = value; }
        }

        public SolutionCounter(ISolutionEngine thisModule) 
        {
            ThisModule = thisModule;
        }

        /// <summary>
        /// 统计各个学科的总课时的项
        /// </summary>
        /// <returns>各个学科的总课时的项</returns>
        public IList<VcSubjectLsnCountItem> ListSubjectLsnCountItem() 
        {
            DataProviderLesson provider = ThisModule.LessonMng.GetDataProvider();
            DataProviderBaseData provider1 = ThisModule.BaseDataMng.GetDataProvider();

            List<VcSubjectLsnCountItem> list = new List<VcSubjectLsnCountItem>();
            
            // The lesson list is read once and then filtered again for each subject, so each
            // subject sees the same snapshot.
            IList<EnVCLesson> lessonList = ThisModule.LessonMng.ListLesson();

            foreach (EnVCSubject subject in ThisModule.BaseDataMng.SubjectMng.ListSubject()) 
            {
                // A lesson that lists several subjects in ExSubjectIdList is counted in full under
                // each of them, not split between them.
                var items = lessonList.Where(item => item.ExSubjectIdList.Contains(subject.AutoId));

                // An item is added for every subject, so a subject with no matching lessons still
                // appears, with all counts at zero.
                var countItem = new VcSubjectLsnCountItem() { Subject = subject };
                foreach(EnVCLesson item in items)
                {
                	// Counts ungrouped lessons (AssemblageId 0 or below) plus the one member whose
                	// own AutoId equals the AssemblageId. An assemblage's hours are therefore
                	// added once, not once per member.
                	if(
                    (item.AssemblageId<=0 || item.AutoId == item.AssemblageId) )
                    {
                    	// For example, 3 acts in a lesson that does not run every week add 1.5,
                    	// while the same lesson run every week adds 3.
                    	if(item.OddEvenWeek != TimeOddEven.EveryWeek)
                    		countItem.LessonCount+= item.LessonActCount/2f;
                    	else
                    		countItem.LessonCount+= item.LessonActCount ;
                        
                        var lessonActs = ThisModule.LessonMng.GetLessonAct(item.AutoId);
                        
                        // Each act's weight is 2 if it is a double act, else 1, multiplied by 0.5
                        // if it does not run every week. A double act on alternate weeks therefore
                        // adds 1. The four period totals are summed independently of LessonCount.
                        var countMorning = lessonActs.Where(LessonActHelper.IsMoning).Sum(lessonAct => (lessonAct.IsDblAct ? 2 : 1) * (lessonAct.OddEvenWeek == TimeOddEven.EveryWeek ? 1 : 0.5f));
                        var countCommon = lessonActs.Where(LessonActHelper.IsCommon).Sum(lessonAct => (lessonAct.IsDblAct ? 2 : 1) * (lessonAct.OddEvenWeek == TimeOddEven.EveryWeek ? 1 : 0.5f));
                        var countNight = lessonActs.Where(LessonActHelper.IsNight).Sum(lessonAct => (lessonAct.IsDblAct ? 2 : 1) * (lessonAct.OddEvenWeek == TimeOddEven.EveryWeek ? 1 : 0.5f));
                        var countNoon = lessonActs.Where(LessonActHelper.IsNoon).Sum(lessonAct => (lessonAct.IsDblAct ? 2 : 1) * (lessonAct.OddEvenWeek == TimeOddEven.EveryWeek ? 1 : 0.5f));

                        countItem.MorningCount += countMorning;
                        countItem.NightCount += countNight;
                        countItem.CommonCount += countCommon;
                        countItem.NoonCount += countNoon;
                    }
                }
                list.Add(countItem);
            }

            return list;
        }
        /// <summary>
        /// 统计各个班级的总课时的项
        /// </summary>
        /// <returns>各个班级的总课时的项</returns>
        public IList<VcSqdLsnCountItem> ListSqdLsnCountItem() 
        {
            DataProviderLesson provider = ThisModule.LessonMng.GetDataProvider();
            DataProviderBaseData provider1 = ThisModule.BaseDataMng.GetDataProvider();

            List<VcSqdLsnCountItem> list = new List<VcSqdLsnCountItem>();
            
            // Unlike the subject method, only the class and category pairs that actually occur in
            // lessons get an item.
            foreach (EnVCLesson item in ThisModule.LessonMng.ListLesson()) 
            {
                if(
                    (item.AssemblageId<=0 || item.AutoId == item.AssemblageId) )
                {
                    // A LessonCategoryId of 0 means no category, and the item then stores null.
                    EnVCLessonCategory category = item.LessonCategoryId == 0 ?null:provider.TryGetLessonCategory(item.LessonCategoryId);

                    // A lesson taught to several classes adds its full count to each class, not a
                    // share.
                    foreach (long eachSquadId in item.EachSquadId())
                    {
                        EnVCSquad squad = provider1.TryGetSquad(eachSquadId);
                        //获得相应班级统计项
                        VcSqdLsnCountItem countItem =
                            list.FirstOrDefault(vcSqdLsnCountItem => ((vcSqdLsnCountItem.LessonCategory == null ? 0 : vcSqdLsnCountItem.LessonCategory.AutoId) == item.LessonCategoryId) && vcSqdLsnCountItem.Squad.AutoId == eachSquadId);
                        // Items are keyed by category id (0 when the category is null) plus squad
                        // id. They are found with a linear search and created on first sight, so
                        // one class can have several items, one per category.
                        if (countItem == null)
                        {
                            countItem = new VcSqdLsnCountItem() { LessonCategory = category, Squad = squad };
                            list.Add(countItem);
                        }
                        if (item.OddEvenWeek != TimeOddEven.EveryWeek)
                            countItem.LessonCount += item.LessonActCount / 2f;
                        else
                            countItem.LessonCount += item.LessonActCount;
                        
                        // The acts are fetched again for each class of the same lesson, so every
                        // class receives the same period totals.
                        var lessonActs = ThisModule.LessonMng.GetLessonAct(item.AutoId);
                        
                        var countMorning = lessonActs.Where(LessonActHelper.IsMoning).Sum(lessonAct => (lessonAct.IsDblAct ? 2 : 1) * (lessonAct.OddEvenWeek == TimeOddEven.EveryWeek ? 1 : 0.5f));
                        var countCommon = lessonActs.Where(LessonActHelper.IsCommon).Sum(lessonAct => (lessonAct.IsDblAct ? 2 : 1) * (lessonAct.OddEvenWeek == TimeOddEven.EveryWeek ? 1 : 0.5f));
                        var countNight = lessonActs.Where(LessonActHelper.IsNight).Sum(lessonAct => (lessonAct.IsDblAct ? 2 : 1) * (lessonAct.OddEvenWeek == TimeOddEven.EveryWeek ? 1 : 0.5f));
                        var countNoon = lessonActs.Where(LessonActHelper.IsNoon).Sum(lessonAct => (lessonAct.IsDblAct ? 2 : 1) * (lessonAct.OddEvenWeek == TimeOddEven.EveryWeek ? 1 : 0.5f));

                        countItem.MorningCount += countMorning;
                        countItem.NightCount += countNight;
                        countItem.CommonCount += countCommon;
                        countItem.NoonCount += countNoon;
                    }
                }
            }

            return list;
        }
        /// <summary>
        /// 统计各个教师的总课时的项
        /// </summary>
        /// <returns>各个教师的总课时的项</returns>
        public IList<VcTchLsnCountItem> ListTchLsnCountItem() 
        {
            DataProviderLesson provider = ThisModule.LessonMng.GetDataProvider();
            DataProviderBaseData provider1 = ThisModule.BaseDataMng.GetDataProvider();

            List<VcTchLsnCountItem> list = new List<VcTchLsnCountItem>();
            
            foreach (EnVCLesson item in ThisModule.LessonMng.ListLesson()) 
            {
                if(
                    (item.AssemblageId<=0 || item.AutoId == item.AssemblageId) )
                {
                    // Same category rule as the class count: an id of 0 gives a null category.
                    EnVCLessonCategory category = item.LessonCategoryId == 0 ?null:provider.TryGetLessonCategory(item.LessonCategoryId);

                    // A lesson with several teachers adds its full count to each teacher.
                    foreach (long eachTeacherId in item.EachTeacherId())
                    {
                        EnVCTeacher teacher = provider1.TryGetTeacher(eachTeacherId);
                        //获得相应教师统计项
                        VcTchLsnCountItem countItem =
                            list.FirstOrDefault(vcTchLsnCountItem => ((vcTchLsnCountItem.LessonCategory == null ? 0 : vcTchLsnCountItem.LessonCategory.AutoId) == item.LessonCategoryId) && vcTchLsnCountItem.Teacher.AutoId == eachTeacherId);
                        // Lookup key is category id plus teacher id, so a teacher gets one item
                        // per lesson category they teach. The item is created on first sight.
                        if (countItem == null)
                        {
                            countItem = new VcTchLsnCountItem() { LessonCategory = category, Teacher = teacher };
                            list.Add(countItem);
                        }
                        if (item.OddEvenWeek != TimeOddEven.EveryWeek)
                            countItem.LessonCount += item.LessonActCount / 2f;
                        else
                            countItem.LessonCount += item.LessonActCount;
                        
                        // Period totals follow the same weighting as the other two methods: double
                        // acts count 2, and acts that do not run every week count half.
                        var lessonActs = ThisModule.LessonMng.GetLessonAct(item.AutoId);
                        
                        var countMorning = lessonActs.Where(LessonActHelper.IsMoning).Sum(lessonAct => (lessonAct.IsDblAct ? 2 : 1) * (lessonAct.OddEvenWeek == TimeOddEven.EveryWeek ? 1 : 0.5f));
                        var countCommon = lessonActs.Where(LessonActHelper.IsCommon).Sum(lessonAct => (lessonAct.IsDblAct ? 2 : 1) * (lessonAct.OddEvenWeek == TimeOddEven.EveryWeek ? 1 : 0.5f));
                        var countNight = lessonActs.Where(LessonActHelper.IsNight).Sum(lessonAct => (lessonAct.IsDblAct ? 2 : 1) * (lessonAct.OddEvenWeek == TimeOddEven.EveryWeek ? 1 : 0.5f));
                        var countNoon = lessonActs.Where(LessonActHelper.IsNoon).Sum(lessonAct => (lessonAct.IsDblAct ? 2 : 1) * (lessonAct.OddEvenWeek == TimeOddEven.EveryWeek ? 1 : 0.5f));

                        countItem.MorningCount += countMorning;
                        countItem.NightCount += countNight;
                        countItem.CommonCount += countCommon;
                        countItem.NoonCount += countNoon;
                    }
                }
            }

            // Items follow the order in which each teacher and category pair was first met while
            // walking ListLesson.
            return list;
        }
    }
}
