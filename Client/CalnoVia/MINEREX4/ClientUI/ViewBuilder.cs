/*
 * Turns lessons, lesson activities and base entities into the text and view objects that the
 * client shows in timetable cells and entity lists. Three static caches, keyed by lesson id, by
 * activity id, and by an (activity id, entity) pair, sit behind BufIsEnabled, and a shared list of
 * temporary activity changes is held through TempActs. Activity text flows from the current lesson
 * data provider through GetLessonViewById and then into one of two renderers: ToBoxText for
 * ordinary lessons, or BuilderLessonBoxText for odd/even-week combined lessons. Both renderers
 * choose fields by the VcViewConfig entry for the type of the viewing entity. GetActViewAtSchedule
 * sets temporary-change flags on activities by matching TempActs, and GetLessonActEntityText reads
 * such flags to swap in a substitute teacher and subject. GetEntityView and GetViewEntity turn
 * entities into ViewEntity rows that carry type text, name, sequence and value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TorsaRen;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX4.ClientUI
{ 

    /// <summary>
    /// Every member is static, so the caches and TempActs are shared by all callers in the process.
    /// </summary>
    public static class ViewBuilder
    {



         /// <summary>
         /// Lesson views keyed by lesson AutoId. A SortedDictionary is used, and an entry is read
         /// or added only while BufIsEnabled is true.
         /// </summary>
         static IDictionary<long, ViewLesson> _dict_ViewLesson = new SortedDictionary<long, ViewLesson>();

         /// <summary>
         /// Activity views keyed by lesson activity id, filled under the same BufIsEnabled gate.
         /// </summary>
         static IDictionary<long, ViewLessonActAtSchedule> _dict_ViewLessonActAtSchedule = new SortedDictionary<long, ViewLessonActAtSchedule>();

         /// <summary>
         /// Rendered text keyed by activity id plus the viewing entity, because one activity
         /// renders differently for a teacher, a squad or a classroom.
         /// </summary>
         static DoubleKeyDictionary<long, EntityIdf, string> _dict_LessonActAtSchedule = new DoubleKeyDictionary<long, EntityIdf, string>();



         /// <summary>
         /// Public backing field. Assigning it directly skips the pairing and sorting that the
         /// TempActs setter performs.
         /// </summary>
         public  static List<Data.EnVCTempChangeAct> _TempActs = null;
         /// <summary>
         /// The setter links each 代课 entry to its matching 临时调课 entry and then reorders the list.
         /// GetActViewAtSchedule depends on that order when it picks the first match.
         /// </summary>
         public static List<Data.EnVCTempChangeAct> TempActs
         {
             get
             {
                 return _TempActs;
             }
             set
             {
                 // The value is stored first so that the pairing below can search the whole list.
                 // The sort at the end then replaces it with a new list.
                 _TempActs = value;


                 #region  处理临时活动数据.....

                 // Pairing needs at least two entries. A list with exactly one entry goes to the
                 // else branch, which only clears that entry's link.
                 if (_TempActs != null && _TempActs.Count>1)
                 {
                   

                     // The 代课 entries are copied into their own list, so the loop walks a snapshot
                     // while the lookups inside search the full _TempActs.
                     var listnewtype = _TempActs.Where(item => item.Type == Data.TempActType.代课).ToList();
                     using (var itr = listnewtype.GetEnumerator())
                     {
                         while (itr.MoveNext())
                         {
                             var item = itr.Current;
                             // Finds the first other entry with the same TempId and ActId but a
                             // different Type. For example, a 代课 {TempId 7, ActId 30} pairs with a
                             // 临时调课 {TempId 7, ActId 30}.
                             var tempItem = _TempActs.FirstOrDefault(ii => (ii.TempId == item.TempId && item.ActId == ii.ActId) && ii.Type != item.Type);
                             // The check on item.Type always passes because of the filter above.
                             // The real test is that the partner found is a 临时调课.
                             if (tempItem != null && item.Type == Data.TempActType.代课 && tempItem.Type == Data.TempActType.临时调课)
                             {
                                 // The substitution takes on the rescheduled entry's new time, and
                                 // the two entries are linked in both directions so that either
                                 // one reaches the other.
                                 item.TimeNewValue = tempItem.TimeNewValue;
                                 tempItem.LinkTempAct = item;
                                 item.LinkTempAct = tempItem;
                             }
                             else
                             {
                                 // When no 临时调课 partner exists, any link on the item and on a
                                 // partner of another type is set to null. This keeps an older
                                 // pairing from surviving a new assignment.
                                 if (tempItem != null)
                                     tempItem.LinkTempAct = null;
                                 if (item != null)
                                     item.LinkTempAct = null;
                             }
                         }
                     }

                     // Orders by the Type enum value, highest first, and stores the result as a
                     // new List. The getter therefore returns a different list instance from the
                     // one assigned, holding the same entry objects.
                     _TempActs = _TempActs.OrderByDescending(item => item.Type).ToList();
                    
                 
                 
                 }
                 else
                 {
                      // Reached only for a null, empty or single-entry list. The null-conditional
                      // count skips null and empty, so only a lone entry has its link cleared.
                      if((_TempActs?.Count ?? 0) > 0)
                          _TempActs.First().LinkTempAct = null;
                 }

                 #endregion
             }
         }



         /// <summary>
         /// Returns the constant false, so every cache lookup and Add guarded by it is skipped and
         /// each call builds a fresh view or text.
         /// </summary>
         public static bool BufIsEnabled { get { return false; } }

         /// <summary>
         /// Empties all three caches together, so the lesson, activity and text caches cannot hold
         /// entries from different data.
         /// </summary>
         public static void ClearViewBuf()
         {
             _dict_ViewLesson.Clear();
             _dict_ViewLessonActAtSchedule.Clear();
             _dict_LessonActAtSchedule.Clear();
         }




         /// <summary>
         /// A null lesson yields an empty ViewLesson rather than null. Otherwise the lesson is
         /// fetched again by AutoId, so the view is built from the provider's lesson object and not
         /// from the argument.
         /// </summary>
         internal static ViewLesson GetLessonView(EnVCLesson lesson)
         {
             if (lesson == null)
                 return new ViewLesson();

             ViewLesson result = null;
             if (BufIsEnabled && _dict_ViewLesson.TryGetValue(lesson.AutoId, out result))
                 return result;

             lesson = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetLesson(lesson.AutoId);

             // The OddEvenWeek combined kind gets the CombinedLessonView subclass. BuildEntityText
             // and GetLessonActEntityText route that subclass to BuilderLessonBoxText.
             if (lesson.CombinedKind == LessonCombinedKind.OddEvenWeek)
                 result = new CombinedLessonView(lesson);
             else
                 result = new ViewLesson(lesson);
             if (BufIsEnabled)
                 _dict_ViewLesson.Add(lesson.AutoId, result);
             return result;
         }

         /// <summary>
         /// 带有记录旧班級新老师课时counts到新roomLeasson
         /// </summary>
         /// <param name="lesson"></param>
         /// <param name="oldSubject">旧班级列表</param>
         /// <param name="oldCount">新老师旧班级课时</param>
         /// <returns></returns>
         internal static ViewLesson BuilderViewLesson(EnVCLesson lesson,List<long> oldSubject=null,int oldCount=0)
         {
             // Unlike GetLessonView, this uses the passed lesson as is and never touches the
             // cache. oldSubject and oldCount reach only the plain ViewLesson constructor; a
             // combined lesson ignores them.
             if (lesson == null)
                 return new ViewLesson();
             ViewLesson result = null;
             if (lesson.CombinedKind == LessonCombinedKind.OddEvenWeek)
                 result = new CombinedLessonView(lesson);
             else
                 result = new ViewLesson(lesson,oldSubject,oldCount);
             return result;
         }

         /// <summary>
         /// Works the same way as GetLessonView but starts from an id. Id 0 yields an empty view,
         /// and any cache entry is stored under the id that was passed in.
         /// </summary>
         internal static ViewLesson GetLessonViewById(long lessonId)
         {
             if(lessonId == 0L)
                 return new ViewLesson();

             ViewLesson result = null;
             if (BufIsEnabled && _dict_ViewLesson.TryGetValue(lessonId, out result))
                 return result;

             EnVCLesson lesson = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetLesson(lessonId);

             if (lesson.CombinedKind==LessonCombinedKind.OddEvenWeek)
                   result = new CombinedLessonView(lesson);
             else
                result  =  new ViewLesson(lesson);
             if(BufIsEnabled)
                 _dict_ViewLesson.Add(lessonId, result);
             return result;
         }


         /// <summary>
         /// 通过给的文件来取活动对应的课时的视图.
         /// </summary>
         /// <param name="lessonActId"></param>
         /// <param name="act"></param>
         /// <returns></returns>
         internal static ViewLessonActAtSchedule GetActViewAtSchedule(long lessonActId ,EnVCLessonAct act=null)
         {
             // Activity id 0 yields a view with a null activity and an empty lesson view, instead
             // of querying the provider.
             if (lessonActId  ==0)
                 return new ViewLessonActAtSchedule (null, new ViewLesson());
             ViewLessonActAtSchedule result = null;
             if (BufIsEnabled && _dict_ViewLessonActAtSchedule.TryGetValue(lessonActId, out result))
                 return result;

             // The activity is read from the current lesson provider, and its lesson view comes
             // from GetLessonViewById. A combined lesson therefore arrives as a
             // CombinedLessonView.
             EnVCLessonAct lactAtSchl = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetLessonAct(lessonActId);

             var lessonFromLessonAct = GetLessonViewById(lactAtSchl.LessonId);
             result = new ViewLessonActAtSchedule(lactAtSchl, lessonFromLessonAct);
             // Temporary matching happens only when an act is passed and TempActs has entries. The
             // match uses act.AutoId, not lessonActId.
             if (act != null && TempActs != null && TempActs.Count > 0)
             {
                 // Several entries may share an ActId. Because the setter sorted by Type
                 // descending, the entry with the highest Type value is the one found.
                 var ret = TempActs.FirstOrDefault(item => item.ActId == act.AutoId);
                 if (ret != null)
                 {


                     // The passed act and the provider's activity receive the same temporary type,
                     // subject, teacher and entry. IsMemTemp records that these flags were set
                     // here in memory.
                     act.IsTemp = true;
                     act.IsMemTemp = true;
                     act.TempType = ret.Type;
                     act.TempAct = ret;
                     act.TempSubjectId = ret.SubjectId;
                     act.TempTeacherId = ret.TeacherId;


                     lactAtSchl.IsTemp = true;
                     lactAtSchl.IsMemTemp = true;
                     lactAtSchl.TempType = ret.Type;
                     lactAtSchl.TempSubjectId = ret.SubjectId;
                     lactAtSchl.TempTeacherId = ret.TeacherId;
                     lactAtSchl.TempAct = ret;

                 }
                 else
                 {
                     // Flags are reset only when both IsMemTemp and IsTemp are true, so an
                     // activity with IsTemp but not IsMemTemp keeps its state. TempType, TempAct
                     // and the temporary ids are left unchanged.
                     if (act.IsMemTemp&&act.IsTemp)
                     {
                         act.IsTemp = false;
                         act.IsMemTemp = false;
                     }
                     if (lactAtSchl.IsMemTemp && lactAtSchl.IsTemp)
                     {
                         lactAtSchl.IsTemp = false;
                         lactAtSchl.IsMemTemp = false;
                     }
                 }
             }
             else
             {

                 // The same reset applies when there are no temporary entries or no act. Here act
                 // can be null, so it is checked before use, while the provider's activity is
                 // reset regardless.
                 if (act != null && act.IsMemTemp && act.IsTemp)
                 {
                     act.IsTemp = false;
                     act.IsMemTemp = false;
                 }
                 if (lactAtSchl.IsMemTemp && lactAtSchl.IsTemp)
                 {
                     lactAtSchl.IsTemp = false;
                     lactAtSchl.IsMemTemp = false;
                 }
             }
             if (BufIsEnabled)
                 _dict_ViewLessonActAtSchedule.Add(lessonActId, result);
             return result;
         }


         /// <summary>
         /// Renders one activity as seen by one entity and returns null for id 0. Combined lessons
         /// seen by a positive entity id use BuilderLessonBoxText. Other activities pass through
         /// custom-activity filtering and the substitute-teacher override before ToBoxText.
         /// </summary>
         internal static string GetLessonActEntityText(long lessonActId, EntityIdf entityIdf, VcViewConfig viewConfig)
         {
             if (lessonActId == 0L)
                 return null;

             // The result starts as an empty string, so a custom activity hidden from this entity
             // returns "" rather than null. ToBoxText returns null only for a view with no Value.
             string result = string.Empty;
             if (BufIsEnabled && _dict_LessonActAtSchedule.TryGetValue(lessonActId, entityIdf, out result))
                 return result;
             EnVCLessonAct lessonActAtSchl = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetLessonAct(lessonActId);
             var lessonFromLessonAct = GetLessonViewById(lessonActAtSchl.LessonId);
             // With EntityId 0, a combined lesson skips BuilderLessonBoxText and is rendered by
             // ToBoxText.
             if (lessonFromLessonAct is CombinedLessonView && entityIdf.EntityId > 0)
                 result = BuilderLessonBoxText(lessonFromLessonAct as CombinedLessonView, entityIdf, viewConfig);
             else
             {
                 // If GetCustomAct returns null, the lesson's own names are kept and the activity
                 // is rendered normally.
                 if (lessonActAtSchl.CustomId !=0) //如果是自定义活动.如果是这个老师&班级的自定义活动就显示.
                 {
                     var cumstom = VC4WinFmApp.SolutionEngine.BizLogic.SolutionMng.GetCustomAct(lessonActAtSchl.CustomId);
                     // Because && binds tighter than ||, the activity shows for a teacher listed
                     // in ExTeacherIdList, for the classroom equal to Classroom1Id, or for any
                     // squad with no id check. An unlisted teacher, such as id 12 when the list
                     // holds 3 and 5, takes the else branch and gets "".
                     if(cumstom!=null)
                      if((entityIdf.EntityTypeName.Contains("EnVCTeacher") &&  cumstom.ExTeacherIdList.Contains(entityIdf.EntityId))
                          || (entityIdf.EntityTypeName.Contains("EnVCClassroom")  &&  cumstom.Classroom1Id ==entityIdf.EntityId ||entityIdf.EntityTypeName.Contains("EnVCSquad")))
                     {

                         var classroom = VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.GetClassroom(cumstom.Classroom1Id);
                         // Collects every teacher whose AutoId is in the custom activity's list.
                         // Their names are joined with single spaces after duplicates are removed.
                         var teacher = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(Data.Common.TeacherType.All).Where(item=> cumstom.ExTeacherIdList.Contains(item.AutoId));
                         var subject = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.GetSubject(cumstom.Subject1Id);

                         // With buffering off, GetLessonViewById returns a new object on each
                         // call, so these name overrides affect only this rendering.
                         lessonFromLessonAct.ClassroomNames = classroom?.Name;
                         lessonFromLessonAct.SubjectNames = subject?.Name;
                         lessonFromLessonAct.SubjectShortNames = subject?.ShortName;

                         lessonFromLessonAct.TeacherNames = String.Join(" ", teacher.Select(item => item.Name).Distinct().ToArray());
                     }
                     else
                     {
                         // A null view makes the steps below skip this activity, so nothing is
                         // rendered for this entity.
                         lessonFromLessonAct = null;
                     }

                 }
                 //对于换课的内存活动，要覆盖原本的课时.
                 if(lessonActAtSchl.IsTemp && lessonFromLessonAct != null)
                 {
                     // Only the 代课 type replaces names. The teacher and subject come from
                     // TempTeacherId and TempSubjectId, and other temporary types render the
                     // original lesson.
                     if(lessonActAtSchl .TempType == Data.TempActType.代课)
                     {
                         var subject = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.GetSubject(lessonActAtSchl.TempSubjectId);
                         var teacher = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.GetTeacher(lessonActAtSchl.TempTeacherId);
                         // The view is cloned before its names are overwritten, so the substitute
                         // names stay on the copy.
                         lessonFromLessonAct = lessonFromLessonAct.Clone();
                         lessonFromLessonAct.TeacherNames = teacher.Name;
                         lessonFromLessonAct.SubjectNames = subject.Name;
                     }
                 }
                 if (lessonFromLessonAct != null)
                     result = ToBoxText(lessonFromLessonAct, entityIdf, viewConfig);
             }
             
             if(BufIsEnabled)
                 _dict_LessonActAtSchedule.Add(lessonActId, entityIdf, result);
             return result;
         }

         /// <summary>
         /// Wraps the entity in an EntityIdf so the combined-lesson dispatch in BuildEntityText
         /// applies.
         /// </summary>
         internal static string GetRootEntityText(ViewLesson viewLesson, IRootEntity rootEntity, VcViewConfig viewConfig)
         {
             return BuildEntityText(viewLesson, new EntityIdf(rootEntity), viewConfig);
         }

         /// <summary>
         /// Uses the same dispatch as GetLessonActEntityText, without the custom-activity and
         /// temporary-change handling.
         /// </summary>
         internal static string BuildEntityText(ViewLesson viewLesson, EntityIdf entityIdf, VcViewConfig viewConfig)
         {

             if (viewLesson is CombinedLessonView && entityIdf.EntityId > 0)
                 return BuilderLessonBoxText(viewLesson as CombinedLessonView, entityIdf, viewConfig);
             return ToBoxText(viewLesson, entityIdf, viewConfig);
         }

         /// <summary>
         /// Returns null for a missing view or one with no Value, and throws when the viewing
         /// entity's type has no config. Fields are appended in the order squad, subject, teacher,
         /// classroom, resource, with the separator inserted only after earlier text. For example,
         /// squad A, subject B and teacher C with separator "|" give "A|B|C".
         /// </summary>
         static string ToBoxText(ViewLesson viewLesson, EntityIdf entityIdf, VcViewConfig viewConfig)
         {

             if (viewLesson == null || (viewLesson.Value == null))
                 return null;
             var config = viewConfig[entityIdf.EntityType];
             if (config == null)
                 throw new Exception("未配置实体类型对应的显示内容:" + entityIdf.EntityTypeName);
             // The separator is read from the config under a fixed property key, and
             // BuildEntityLabel and BuilderLessonBoxText use the same key.
             var splitStr = viewConfig.GetSplitOfPropertyStr("课程元素分隔符");
             StringBuilder sb = new StringBuilder();


             //班级
             if (config[ViewDataKind.Squad] == ViewPropertyKind.Name)
             {
                 if (sb.Length > 0)
                     sb.Append(splitStr);
                 sb.Append(viewLesson.SquadNames);
             }
             if (config[ViewDataKind.Squad] == ViewPropertyKind.ShortName)
             {
                 if (sb.Length > 0)
                     sb.Append(splitStr);
                 // Squad comes first, so the buffer is still empty here. ShortName falls back to
                 // the full squad names when no short names are set.
                 sb.Append(String.IsNullOrEmpty(viewLesson.SquadShortNames) ? viewLesson.SquadNames : viewLesson.SquadShortNames);
             }
             //当前老师自习&自习是否显示.

           
                 if ( !(viewLesson.LessonCategory!=null &&viewLesson.LessonCategory.TeachKind!=TeachKind.FixedCoaching && config.SelfStudySubject==ViewPropertyKind.Invalid 	&& config[ViewDataKind.Teacher] != ViewPropertyKind.Invalid && String.IsNullOrEmpty(viewLesson.TeacherNames )==false ))
                 {
                     //科目
                     if (config[ViewDataKind.Subject] == ViewPropertyKind.Name)
                     {
                         // This block runs unless all of the following hold: the lesson has a
                         // category whose TeachKind is not FixedCoaching, SelfStudySubject is
                         // Invalid, teacher display is on, and teacher names are non-empty. In
                         // that case the subject and odd/even marker are omitted and the teacher
                         // stands alone.
                         if (sb.Length > 0)
                             sb.Append(splitStr);
                         // Assemblage lessons that have an alias show the alias in place of the
                         // subject names.
                         if (viewLesson.Value.CombinedKind == LessonCombinedKind.Assemblage && string.IsNullOrEmpty(viewLesson.LessonAlias) == false)
                             sb.Append(viewLesson.LessonAlias);
                         else
                             sb.Append(viewLesson.SubjectNames);
                     }
                     if (config[ViewDataKind.Subject] == ViewPropertyKind.ShortName)
                     {
                         if (sb.Length > 0)
                             sb.Append(splitStr);
                         // The odd/even-week suffix that follows is appended with no separator,
                         // directly after the subject. It appears for any value other than
                         // EveryWeek, even when no subject text was written.
                         if (viewLesson.Value.CombinedKind == LessonCombinedKind.Assemblage && string.IsNullOrEmpty(viewLesson.LessonAlias) == false)
                             sb.Append(viewLesson.LessonAlias);
                         else
                             sb.Append(String.IsNullOrEmpty(viewLesson.SubjectShortNames) ? viewLesson.SubjectNames : viewLesson.SubjectShortNames);
                     }
                     //单双周

                     if (viewLesson.OddEvenWeek != TimeOddEven.EveryWeek)
                         sb.Append("(" + viewLesson.OddEvenWeek.GetDescription() + "周)");


                 }
            
               


             //老师.
             if (config[ViewDataKind.Teacher] == ViewPropertyKind.Name)
             {
                 // Unlike the squad part, teacher text and its separator are added only when the
                 // names are non-empty, so no trailing separator is left.
                 if (!string.IsNullOrEmpty(viewLesson.TeacherNames))
                 {
                     if (sb.Length > 0)
                         sb.Append(splitStr);
                     sb.Append(viewLesson.TeacherNames);
                 }

             }

             if (config[ViewDataKind.Teacher] == ViewPropertyKind.ShortName)
             {
                 // ShortName prefers teacher short names and falls back to the full names when
                 // those are empty.
                 var teachername = String.IsNullOrEmpty(viewLesson.TeacherShortNames) ? viewLesson.TeacherNames : viewLesson.TeacherShortNames; 
                 if (!string.IsNullOrEmpty(teachername))
                 {
                     if (sb.Length > 0)
                         sb.Append(splitStr);
                     sb.Append(teachername);
                 }

             }

             //教室.
             if (config[ViewDataKind.Classroom] == ViewPropertyKind.Name)
             {
                 if (!string.IsNullOrEmpty(viewLesson.ClassroomNames))
                 {
                     if (sb.Length > 0)
                         sb.Append(splitStr);
                     sb.Append(viewLesson.ClassroomNames);
                 }
             }
             if (config[ViewDataKind.Classroom] == ViewPropertyKind.ShortName)
             {
                 // Both branches of the conditional yield ClassroomNames, so the ShortName setting
                 // prints the same text as Name.
                 var classroomname = String.IsNullOrEmpty(viewLesson.ClassroomNames) ? viewLesson.ClassroomNames : viewLesson.ClassroomNames;
                 if (!string.IsNullOrEmpty(classroomname))
                 {
                     if (sb.Length > 0)
                         sb.Append(splitStr);
                     sb.Append(classroomname);
                 }

             }
             //资源
             if (config[ViewDataKind.Resource] == ViewPropertyKind.Name)
             {
                 if (!string.IsNullOrEmpty(viewLesson.ResourceNames))
                 {
                     if (sb.Length > 0)
                         sb.Append(splitStr);
                     sb.Append(viewLesson.ResourceNames);
                 }
             }
             if (config[ViewDataKind.Resource] == ViewPropertyKind.ShortName)
             {
                 var resourceName = String.IsNullOrEmpty(viewLesson.ResourceNames) ? viewLesson.ResourceNames : viewLesson.ResourceNames; // 资源没有简称.
                 if (!string.IsNullOrEmpty(resourceName))
                 {
                     if (sb.Length > 0)
                         sb.Append(splitStr);
                     sb.Append(resourceName);
                 }
             }
             // Returns an empty string when the config enables no fields or every enabled value is
             // empty.
             return sb.ToString();
         }

         /// <summary>
         /// Classrooms get only the template's first text. Other entity types append a second piece
         /// according to their config's Classroom setting, and throw when no config exists.
         /// </summary>
         internal static string BuildEntityLabel(ContentTemplate template, IRootEntity rootEntity, VcViewConfig viewConfig)
         {
             if(rootEntity is EnVCClassroom)
                return  template.GetFirstText();
             var config = viewConfig[rootEntity.GetType()];
             if (config == null)
                 throw new Exception("未配置实体类型对应的显示内容:" + rootEntity.GetType());
             var splitStr = viewConfig.GetSplitOfPropertyStr("课程元素分隔符");
             string result = template.GetFirstText();
             if (config[ViewDataKind.Classroom] == ViewPropertyKind.Name)
             {
                 var teacher = template.GetSecondText();
                 // Name appends the second text. Concatenating null adds nothing, so an empty
                 // second text also drops the separator.
                 return result + (string.IsNullOrEmpty(teacher) ? null : splitStr + teacher);
             }
             if (config[ViewDataKind.Classroom] == ViewPropertyKind.ShortName)
             {
                 // ShortName prefers the third text and falls back to the second.
                 var  teacher = string.IsNullOrEmpty(template.GetThirdText()) ? template.GetSecondText() : template.GetThirdText();
                 return result + (string.IsNullOrEmpty(teacher) ? null : splitStr + teacher );
             }
             return result;
         }


 
         /// <summary>
         /// Reads the configured line count for the entity type and casts it to int. An
         /// unconfigured type throws instead of using a default.
         /// </summary>
         public static int GetTextLineCount(System.Type scheduleEntityType, VcViewConfig config)
         {
             var cfgitem = config[scheduleEntityType];
             if (cfgitem == null)
                 throw new Exception("未配置实体类型对应的显示内容:" + scheduleEntityType.Name);
             return (int)cfgitem.TextLineCount;
         }

         /// <summary>
         /// Replaces the entity with the provider's current instance by type and AutoId. Rule
         /// groups come from the rule provider instead.
         /// </summary>
         internal static ViewEntity GetEntityView(EntityIdf entityIdf)
         {
             var dataProvider = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData();
             var entity = entityIdf.GetEntity();
             IRootEntity rootEntity = null;
             if (entity is EnVCArea)
                 rootEntity = dataProvider.TryGetArea(entity.AutoId);
             else if (entity is EnVCClassroom)
                 rootEntity = dataProvider.TryGetClassroom(entity.AutoId);
             else if (entity is EnVCGrade)
                 rootEntity = dataProvider.TryGetGrade(entity.AutoId);
             else if (entity is EnVCResource)
                 rootEntity = dataProvider.TryGetResource(entity.AutoId);
             else if (entity is EnVCSquad)
                 rootEntity = dataProvider.TryGetSquad(entity.AutoId);
             else if (entity is EnVCSubject)
                 rootEntity = dataProvider.TryGetSubject(entity.AutoId);
             else if (entity is EnVCTeacher)
                 rootEntity = dataProvider.TryGetTeacher(entity.AutoId);
             else if (entity is EnVCGroupOfRule)
                 rootEntity = VC4WinFmApp.SolutionEngine.CurrentDataProviderRlnAndRule().TryGetGroupOfRule(entity.AutoId);
             // If the type is not in the list, or the lookup returns null, the entity from
             // entityIdf is viewed as is.
             if (rootEntity == null)
               return  GetViewEntity(entityIdf.GetEntity());
             return GetViewEntity(rootEntity);
         }


         /// <summary>
         /// Throws on null. Each known type fills TheTypeText, Name, Sequence and Value. EnVCLesson
         /// and EnVCGradeLesson are first converted to view types and passed through once more, and
         /// any other type throws.
         /// </summary>
         public static ViewEntity GetViewEntity(ISlnEntity entity)
         {
             if (entity == null)
                 throw new Exception("错误，课程实体为null");
             var dataBaseData = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData();
             ViewEntity  result  =   new ViewEntity();
             if (entity is EnVCSquad)
             {
                 
                 var  squad = entity as EnVCSquad;
                 result.TheTypeText = "班级";
                 result.Name = squad.Name;
                 result.Sequence = squad.Sequence;
                 result.Value = squad;
             }
             else if(entity is EnVCClassroom)
             {
                 var classroom = entity as EnVCClassroom;
                 result.TheTypeText = classroom.TheTypeText;
                 result.Name = classroom.Name;
                 result.Sequence = classroom.Sequence;
                 result.Value = classroom;
             }
             else if (entity is EnVCSubject)
             {
                 var subject = entity as EnVCSubject;
                 result.TheTypeText = "科目";
                 result.Name = subject.Name;
                 result.Sequence = subject.Sequence;
                 result.Value = subject;
             }

             else if (entity is EnVCGrade)
             {
                 var grade = entity as EnVCGrade;
                 result.TheTypeText = "年级";
                 result.Name = grade.Name;
                 result.Sequence = grade.Sequence;
                 result.Value = grade;
             }
             else if (entity is EnVCTeacher)
             {
                 var teacher = entity as EnVCTeacher;
                 // Teacher type text includes the teacher's main subject.
                 result.TheTypeText = "老师，主修"+teacher.MainSubject;
                 result.Name = teacher.Name;
                 result.Sequence = teacher.Sequence;
                 result.Value = teacher;
             }
             else if (entity is ViewLesson)
             {
                 var lesson = entity as ViewLesson;
                 result.Value = lesson.Value;
                 result.TheTypeText = "课时";
                 // The name joins subject, squad and teacher names with single spaces, and the
                 // sequence comes from the subject.
                 result.Name = lesson.SubjectNames + " " + lesson.SquadNames + " " + lesson.TeacherNames;
                 result.Sequence = lesson.SubjectSequence;
                 result.Value = lesson.Value;
                 
             }
             else if(entity is EnVCLesson)
             {
                 // Goes through GetLessonView, which re-fetches the lesson from the provider and
                 // may return a CombinedLessonView. The recursion then lands in the ViewLesson
                 // branch.
                 ViewLesson lesson = GetLessonView((entity as EnVCLesson));
                 return GetViewEntity(lesson);
             }
             else if (entity is ViewGradeLesson) //年级学科
             {
                 var lesson = entity as ViewGradeLesson;
                 result.Value = lesson.Value;
                 result.TheTypeText = "年级课";
                 result.Name = lesson.GradeName + " " + lesson.SubjectName;
                 result.Sequence = lesson.SubjectSequence;
                 result.Value = lesson.Value;
             }
             else if(entity is EnVCGradeLesson)
             {
                 // Wraps the grade lesson in a new ViewGradeLesson, so the recursive call uses the
                 // ViewGradeLesson branch above.
                 ViewGradeLesson lesson = new ViewGradeLesson(entity as EnVCGradeLesson);
                 return GetViewEntity(lesson);
             }
             else if(entity is EnVCSolution)
             {
                 var solution = entity as EnVCSolution;
                 result.TheTypeText = "课表";
                 result.Name = solution.Name;
                 result.Sequence = solution.Sequence;
                 result.Value = solution;
             }
                 
             else if(entity is EnVCGroupOfRule)
             {
                 var item = entity as EnVCGroupOfRule;
                 result.TheTypeText = item.TheTypeText; 
                 result.Name = item.Name;
                 result.Sequence = item.Sequence;
                 result.Value = item;
             }
             else
             {
                 // The message includes the entity's string form so the type that was not handled
                 // can be seen.
                 throw new Exception("未考虑到的课表中的数据实体类型：" + entity);
             }
             return result;
         }


         /// <summary>
         /// 合堂课相关:::
         /// </summary>
         /// <param name="combinedLesson"></param>
         /// <param name="entityIdf"></param>
         /// <param name="viewConfig"></param>
         /// <returns></returns>
         private static string BuilderLessonBoxText(CombinedLessonView combinedLesson, EntityIdf entityIdf, VcViewConfig viewConfig)
         {
             // Returns null for a missing combined lesson or Value, and throws when the viewing
             // type has no config. It picks an own slot (c0) and a partner slot (c1), both cloned
             // so the lesson's own slots are not modified.
             if (combinedLesson == null || combinedLesson.Value == null)
                 return null;
             VcViewConfigItem vcViewConfigItem = viewConfig[entityIdf.EntityType];
             if (vcViewConfigItem == null)
                 throw new Exception("未配置实体类型对应的显示内容:" + entityIdf.EntityTypeName);
             string text = viewConfig.GetSplitOfPropertyStr("课程元素分隔符");
             StringBuilder result = new StringBuilder();

             LessonSlot squadClassData;
             LessonSlot subjGradeRownameClassData;
             // For a squad, the slot whose squad matches is c0 and the other slot is c1, and c1's
             // squad id and names are then overwritten with c0's. For example, viewing squad 5
             // with slots for squads 5 and 6 makes c0 slot 5 and c1 slot 6 carrying squad 5.
             if (entityIdf.EntityType == typeof(EnVCSquad)) //是班级，只显示一个班级
             {
                 // If the squad matches neither slot, the else branch treats the second slot as
                 // own.
                 if (entityIdf.EntityId == combinedLesson.GetFirstSlot().GetSquadId())
                 {
                     squadClassData = combinedLesson.GetFirstSlot().Clone();
                     subjGradeRownameClassData = combinedLesson.GetSecondSlot().Clone();
                 }
                 else
                 {
                     squadClassData = combinedLesson.GetSecondSlot().Clone();
                     subjGradeRownameClassData = combinedLesson.GetFirstSlot().Clone();
                 }
                 subjGradeRownameClassData.SetSquadId(squadClassData.GetSquadId());
                 subjGradeRownameClassData.SetSquadName(squadClassData.GetSquadName());
                 subjGradeRownameClassData.SetSquadShortName(squadClassData.GetSquadShortName());
             }
             else if (entityIdf.EntityType == typeof(EnVCTeacher)  && entityIdf.EntityId == combinedLesson.GetFirstSlot().GetTeacherId())
             {
                 // A teacher matching the first slot gets two clones of that slot, and only c1's
                 // squad fields are taken from the second slot. Subject, teacher, classroom and
                 // resource ids are then equal and print once, while the squads can show both
                 // classes.
                 squadClassData = combinedLesson.GetFirstSlot().Clone();
                 subjGradeRownameClassData = combinedLesson.GetFirstSlot().Clone();
                 subjGradeRownameClassData.SetSquadId(combinedLesson.GetSecondSlot().GetSquadId());
                 subjGradeRownameClassData.SetSquadName(combinedLesson.GetSecondSlot().GetSquadName());
                 subjGradeRownameClassData.SetSquadShortName(combinedLesson.GetSecondSlot().GetSquadShortName());
             }
             else if (entityIdf.EntityType == typeof(EnVCClassroom)  && entityIdf.EntityId == combinedLesson.GetFirstSlot().GetClassroomId())
             {
                 // Same arrangement as for the teacher, keyed on the first slot's classroom id.
                 squadClassData = combinedLesson.GetFirstSlot().Clone();
                 subjGradeRownameClassData = combinedLesson.GetFirstSlot().Clone();
                 subjGradeRownameClassData.SetSquadId(combinedLesson.GetSecondSlot().GetSquadId());
                 subjGradeRownameClassData.SetSquadName(combinedLesson.GetSecondSlot().GetSquadName());
                 subjGradeRownameClassData.SetSquadShortName(combinedLesson.GetSecondSlot().GetSquadShortName());
             }
             else if (entityIdf.EntityType == typeof(EnVCResource)&& entityIdf.EntityId == combinedLesson.GetFirstSlot().GetResourceId())
             {
                 // Same arrangement, keyed on the first slot's resource id.
                 squadClassData = combinedLesson.GetFirstSlot().Clone();
                 subjGradeRownameClassData = combinedLesson.GetFirstSlot().Clone();
                 subjGradeRownameClassData.SetSquadId(combinedLesson.GetSecondSlot().GetSquadId());
                 subjGradeRownameClassData.SetSquadName(combinedLesson.GetSecondSlot().GetSquadName());
                 subjGradeRownameClassData.SetSquadShortName(combinedLesson.GetSecondSlot().GetSquadShortName());
             }
             else
             {
                 // All other cases use this branch: a teacher, classroom or resource matching only
                 // the second slot, or another entity type such as a grade. The second slot is
                 // used for both, with c1's squad taken from the first slot.
                 squadClassData = combinedLesson.GetSecondSlot().Clone();
                 subjGradeRownameClassData = combinedLesson.GetSecondSlot().Clone();
                 subjGradeRownameClassData.SetSquadId(combinedLesson.GetFirstSlot().GetSquadId());
                 subjGradeRownameClassData.SetSquadName(combinedLesson.GetFirstSlot().GetSquadName());
                 subjGradeRownameClassData.SetSquadShortName(combinedLesson.GetFirstSlot().GetSquadShortName());
             }


             // The class-part builder appends squad, subject, teacher, classroom and resource in
             // that order. Equal ids on c0 and c1 print one plain value; otherwise the own value
             // is prefixed 本班级, the partner value 合班班级, joined by 和, and each piece appears only
             // when its id is positive.
             ViewBuilder.BuilderLessonBoxTextClassPart(combinedLesson, squadClassData, subjGradeRownameClassData, text, result, vcViewConfigItem);
        
             return result.ToString();
         }


         private static void BuilderLessonBoxTextClassPart(CombinedLessonView lessseon, LessonSlot c0, LessonSlot c1, string splitStr, StringBuilder sb, VcViewConfigItem configItem)
         {
                   //班级
                 if (configItem[ViewDataKind.Squad] == ViewPropertyKind.Name)
                {
                    if (sb.Length > 0)
                        sb.Append(splitStr);
                    // The squad part has no equal-id shortcut. With squad ids 5 and 6 it writes
                    // "本班级：A 和 合班班级：B", and with ids 0 and 6 only "合班班级：B".
                    string ownName=c0.GetSquadName();
                    string combinedName=c1.GetSquadName();
                    if(c0.GetSquadId()>0){
                        sb.Append(



                                  "本班级：" +ownName); 
                    }
                    // The joiner is written only when both sides were written, so a single-sided
                    // result carries no dangling 和.
                    if(c0.GetSquadId()>0 && c1.GetSquadId()>0){
                        sb.Append(



                                  " 和 "); 
                    }
                    if(c1.GetSquadId()>0){
                        sb.Append(



                                  "合班班级：" +combinedName); 
                    }
                }
                 if (configItem[ViewDataKind.Squad] == ViewPropertyKind.ShortName)
                 {
                     if (sb.Length > 0)
                         sb.Append(splitStr);

            
               
                     // Short squad names fall back to full names separately for each slot.
                     string ownName = String.IsNullOrEmpty(c0.GetSquadShortName())? c0.GetSquadName():c0.GetSquadShortName();
                     string combinedName =String.IsNullOrEmpty(c1.GetSquadShortName())? c1.GetSquadName():c1.GetSquadShortName();
                     if(c0.GetSquadId()>0){
                        sb.Append(



                                  "本班级：" +ownName); 
                    }
                    if(c0.GetSquadId()>0 && c1.GetSquadId()>0){
                        sb.Append(



                                  " 和 "); 
                    }
                    if(c1.GetSquadId()>0){
                        sb.Append(



                                  "合班班级：" +combinedName); 
                    }
                   

                 }
                 //科目
                if (!(lessseon.LessonCategory != null && lessseon.LessonCategory.TeachKind != TeachKind.FixedCoaching && configItem.SelfStudySubject == ViewPropertyKind.Invalid && configItem[ViewDataKind.Teacher] != ViewPropertyKind.Invalid && String.IsNullOrEmpty(lessseon.TeacherNames) == false))
                 {
                     // Uses the same subject-suppression test as ToBoxText, applied to the
                     // combined lesson's category and teacher names rather than to the slots. No
                     // odd/even suffix is added here.
                     if (configItem[ViewDataKind.Subject] == ViewPropertyKind.Name)
                     {
                         if (sb.Length > 0)
                             sb.Append(splitStr);

                         // Equal subject ids print c0's name once, with no prefix. This includes
                         // the case where both ids are 0.
                         if (c0.GetSubjectId() == c1.GetSubjectId()) //相同科目就只显示一次.
                         {
                             sb.Append(c0.GetSubjectName());
                         }
                         else
                         { 
                             string ownName =c0.GetSubjectName();
                             string combinedName = c1.GetSubjectName();
                             if(c0.GetSubjectId()>0){
                                 sb.Append(



                                           "本班级：" +ownName); 
                             }
                             if(c0.GetSubjectId()>0 && c1.GetSubjectId()>0){
                                 sb.Append(



                                           " 和 "); 
                             }
                             if(c1.GetSubjectId()>0){
                                 sb.Append(



                                           "合班班级：" +combinedName); 
                             }
                         }
                        
                     }
                     if (configItem[ViewDataKind.Subject] == ViewPropertyKind.ShortName)
                     {
                         if (sb.Length > 0)
                             sb.Append(splitStr);

                         
                         // Short names fall back to full names separately for each slot before the
                         // equal-id test picks one or both.
                         string ownName =string.IsNullOrEmpty (c0.GetSubjectShortName())? c0.GetSubjectName():c0.GetSubjectShortName();
                         string combinedName =string.IsNullOrEmpty (c1.GetSubjectShortName())? c1.GetSubjectName():c1.GetSubjectShortName();
                         if (c0.GetSubjectId() == c1.GetSubjectId()) //相同科目就只显示一次.
                         {
                             sb.Append(ownName);
                         }
                         else
                         {
                             if (c0.GetSubjectId() > 0)
                             {
                                 sb.Append(
                                    "本班级：" + ownName);
                             }
                             if (c0.GetSubjectId() > 0 && c1.GetSubjectId() > 0)
                             {
                                 sb.Append(
                                     " 和 ");
                             }
                             if (c1.GetSubjectId() > 0)
                             {
                                 sb.Append(
                                    "合班班级：" + combinedName);
                             }
                         }
                        

                     }
                 }
                 //老师.
                 if ((configItem[ViewDataKind.Teacher] == ViewPropertyKind.Name || (configItem[ViewDataKind.Teacher]) == ViewPropertyKind.ShortName) && (String.IsNullOrEmpty(c0.GetTeacherName()) == false || String.IsNullOrEmpty(c1.GetTeacherName())==false)) //班级有合班情况
                 {
                     // The teacher part runs for either the Name or the ShortName setting and
                     // always prints full names. It is skipped when neither slot has a teacher
                     // name.
                     if (sb.Length > 0)
                         sb.Append(splitStr);

                     if (c0.GetTeacherId() == c1.GetTeacherId()) //相同老师就显示一次
                     {
                         // Equal teacher ids print c0's name once. Otherwise each side is labelled
                         // only when its id is positive.
                         sb.Append(c0.GetTeacherName());
                     }else{
                         string ownName =c0.GetTeacherName();
                         string combinedName = c1.GetTeacherName();
                         if(c0.GetTeacherId()>0){
                            sb.Append(



                                      "本班级：" +ownName); 
                        }
                        if(c0.GetTeacherId()>0 && c1.GetTeacherId()>0){
                            sb.Append(



                                      " 和 "); 
                        }
                        if(c1.GetTeacherId()>0){
                            sb.Append(



                                      "合班班级：" +combinedName); 
                        }
                     }


                 }

         
                 //教室.
                 if ((configItem[ViewDataKind.Classroom] == ViewPropertyKind.Name || configItem[ViewDataKind.Classroom] == ViewPropertyKind.ShortName) && (String.IsNullOrEmpty(c0.GetClassroomName()) == false || String.IsNullOrEmpty(c1.GetClassroomName()) == false)) //班级有合班情况
                 {
                     if (sb.Length > 0)
                         sb.Append(splitStr);


                     // Classrooms follow the teacher rule: either setting prints full names, and
                     // the part is skipped when both names are empty.
                     if (c0.GetClassroomId() == c1.GetClassroomId()) //相同教室就只显示一次.
                     {
                         sb.Append(c0.GetClassroomName());
                     }else{
                         string ownName =c0.GetClassroomName();
                         string combinedName = c1.GetClassroomName();
                         if(c0.GetClassroomId()>0){
                            sb.Append(

                                      "本班级：" +ownName); 
                        }
                        if(c0.GetClassroomId()>0 && c1.GetClassroomId()>0){
                            sb.Append(
                                      " 和 "); 
                        }
                        if(c1.GetClassroomId()>0){
                            sb.Append(
                                      "合班班级：" +combinedName); 
                        }

                     }
                 }
                
                 //资源.
                 if ((configItem[ViewDataKind.Resource] == ViewPropertyKind.Name || configItem[ViewDataKind.Resource] == ViewPropertyKind.ShortName) && (String.IsNullOrEmpty(c0.GetResourceName()) == false || String.IsNullOrEmpty(c1.GetResourceName())==false)) //班级有合班情况
                 {
                     if (sb.Length > 0)
                         sb.Append(splitStr);


                     // Resources follow the same rule: one plain name for equal ids, otherwise
                     // labelled own and partner pieces for positive ids.
                     if (c0.GetResourceId() == c1.GetResourceId()) //相同资源就只显示一次.
                     {
                         sb.Append(c0.GetResourceName());
                     }else{
                         string ownName =c0.GetResourceName();
                         string combinedName = c1.GetResourceName();

                         if(c0.GetResourceId()>0){
                            sb.Append(
                                      "本班级：" +ownName); 
                        }
                        if(c0.GetResourceId()>0 && c1.GetResourceId()>0){
                            sb.Append(
                                      " 和 "); 
                        }
                        if(c1.GetResourceId()>0){
                            sb.Append(
                                      "合班班级：" +combinedName); 
                        }
                     }
                 }

            
            
         }
    }
}
