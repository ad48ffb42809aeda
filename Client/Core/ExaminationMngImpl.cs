/*
 * Client-side manager for examinations and everything tied to the current one: sittings
 * (screenings), exam rooms, exam subjects, barred and fixed invigilating teachers, and subject
 * arrangements (acts). Almost every call is forwarded to
 * Parent.ThisModule.BizLogic.ExaminationMng, and most write calls turn any exception into a failed
 * KeyText<bool> that carries the exception message. Query results are filled in with related base
 * data (squads, subjects, teachers, rooms, screenings) fetched one item at a time through
 * Parent.ThisModule.BaseDataMng. The list methods without a filter argument build their filter
 * from the current solution and the current examination, so Parent.ThisModule.Examination must be
 * set before they are called. Screening and room lists also repair their Sequence codes when they
 * are read.
 */
using System;
using System.Collections.Generic;
using Data;
using TorsaRen.Framework.Criterion;
using TorsaRen.Extend;
using Data.Exam;
using CalnoVia.MINEREX5;
using CalnoVia.MINEREX5.SolutionEngine;
using CalnoVia.MINEREX.Model;

namespace Core
{
    public class ExaminationMngImpl
    {
        /// <summary>
        /// Owner that gives access to ThisModule, which holds the current solution and examination,
        /// the business-logic layer and the base-data managers.
        /// </summary>
        internal BaseDataMngImpl Parent { get; private set; }

        public ExaminationMngImpl(BaseDataMngImpl parent)
        {
            this.Parent = parent;
        }

        #region 测验信息管理
        /// <summary>
        /// 测验列表
        /// </summary>
        public IList<EnVCExamination> Examinations()
        {
            // Lists every examination in the current solution, whether or not it is active.
            WhereList where = new WhereList(); ;
            where.Add(new WhereNodeInt(nameof(EnVCExamination.SolutionId), Parent.ThisModule.Solution.AutoId));

            return this.QueryExamination(where);
        }

        /// <summary>
        /// 增加测验
        /// </summary>
        public KeyText<bool> AddExamination(EnVCExamination value)
        {
            try
            {
                KeyText<bool> key = Parent.ThisModule.BizLogic.ExaminationMng.AddExamination(value);
                // Saving an active examination makes it the module's current examination, so later
                // calls that filter by exam id use it.
                if (value.IsActive)
                {
                    Parent.ThisModule.Examination = value;
                }

                return key;
            }
            catch (Exception e)
            {
                // Failures are returned as a false result with the exception message and are not
                // rethrown; the current examination is then left unchanged.
                return new KeyText<bool>(false, e.Message);
            }
        }

        public KeyText<bool> ModityExamination(EnVCExamination value)
        {
            try
            {
                KeyText<bool> key = Parent.ThisModule.BizLogic.ExaminationMng.ModifyExamination(value);
                // Same rule as AddExamination: an examination saved as active becomes the current
                // one.
                if (value.IsActive)
                {
                    Parent.ThisModule.Examination = value;
                }

                return key;
            }
            catch (Exception e)
            {
                return new KeyText<bool>(false, e.Message);
            }
        }

        /// <summary>
        /// 删除测验信息
        /// </summary>
        public KeyText<bool> DeleteExamination(EnVCExamination value)
        {
            try
            {
                KeyText<bool> key = Parent.ThisModule.BizLogic.ExaminationMng.DeleteExamination(value);
                // The current examination is cleared only when the deleted value is marked active;
                // deleting an inactive one leaves it as it was.
                if (value.IsActive)
                {
                    Parent.ThisModule.Examination = null;
                }

                return key;
            }
            catch (Exception e)
            {
                return new KeyText<bool>(false, e.Message);
            }
        }

        /// <summary>
        /// 查询测验列表
        /// </summary>
        public IList<EnVCExamination> QueryExamination(WhereList where)
        {
            return Parent.ThisModule.BizLogic.ExaminationMng.QueryExamination(where);
        }
        #endregion

        #region 科目管理apii
        /// <summary>
        /// 获取当前测验的科次信息
        /// </summary>
        public IList<EnVCExamScreening> Screenings(bool isUpdate = false)
        {
            // Loads the screenings of the current examination, normalises their Sequence codes and
            // returns them ordered by Sequence.
            WhereList where = new WhereList(); ;
            where.Add(new WhereNodeInt(nameof(EnVCExamScreening.SolutionId), Parent.ThisModule.Solution.AutoId));
            where.Add(new WhereNodeInt(nameof(EnVCExamScreening.ExamId), Parent.ThisModule.Examination.AutoId));

            List<EnVCExamScreening> list = QueryScreening(where).OrderBy(item => item.Sequence).ToList();

            // When two or more screenings share a non-null Sequence, every screening in the list
            // loses its code, and each one is saved with isUpdateSequence false so that no new
            // code is assigned during this pass.
            if (list.Where(item => item.Sequence != null).GroupBy(item => item.Sequence).Count(item => item.Value.Count > 1) > 0)
            {
                //所有科次序号清空，重新按照序号排列
                foreach (EnVCExamScreening screening in list)
                {
                    // This changes the objects in the returned list, so the caller also sees the
                    // cleared codes.
                    screening.Sequence = null;
                    ModityScreening(screening, false);
                }
            }

            // When isUpdate is false, each screening without a code is saved through
            // ModityScreening, which assigns the next code. After a reset this renumbers the whole
            // list in its earlier Sequence order. ModityScreening calls Screenings(true), which
            // skips this loop, so the recursion stops after one level.
            if (!isUpdate)
            {
                foreach (EnVCExamScreening screening in list.Where(item => string.IsNullOrEmpty(item.Sequence)))
                {
                    // Each save goes through ModityScreening, which queries the stored screenings
                    // again. The maximum therefore includes the codes saved earlier in this loop,
                    // and each screening gets a higher code than the one before it.
                    ModityScreening(screening);
                }
            }

            return list;
        }

        public EnVCExamScreening GetScreening(long autoId)
        {
            // Looks up one screening by its AutoId. The result is null when no row matches.
            WhereList where = new WhereList(); ;
            where.Add(new WhereNodeInt(nameof(EnVCExamScreening.AutoId), autoId));

            return QueryScreening(where).FirstOrDefault();
        }

        public KeyText<bool> AddScreening(EnVCExamScreening value)
        {
            try
            {
                //如果未设置序号， 则自动判断取一个序号
                if (string.IsNullOrEmpty(value.Sequence))
                {
                    // Screenings() with isUpdate false may renumber existing screenings before the
                    // maximum is taken. Max on strings ignores null codes, and it yields null when
                    // there are no screenings or none has a code. GetNextStringCode then derives
                    // the next code at SystemConfig.KeyCodeWidth from that value.
                    IList<EnVCExamScreening> screenings = Screenings();
                    string code = screenings.Max(item => item.Sequence);
                    value.Sequence = code.GetNextStringCode(SystemConfig.KeyCodeWidth);
                }

                return Parent.ThisModule.BizLogic.ExaminationMng.AddScreening(value);
            }
            catch (Exception e)
            {
                return new KeyText<bool>(false, e.Message);
            }
        }

        /// <summary>
        /// isUpdateSequence false saves the screening as given, even when its Sequence is empty.
        /// Screenings uses this to clear codes.
        /// </summary>
        public KeyText<bool> ModityScreening(EnVCExamScreening value, bool isUpdateSequence = true)
        {
            try
            {
                //如果未设置序号， 则自动判断取一个序号
                if (string.IsNullOrEmpty(value.Sequence) & isUpdateSequence)
                {
                    // Screenings(true) reads and de-duplicates the codes without starting another
                    // numbering pass, which keeps this call from recursing.
                    IList<EnVCExamScreening> screenings = Screenings(true);
                    string code = screenings.Max(item => item.Sequence);
                    // The new code is derived from the stored maximum only, so a screening that
                    // already has a code keeps it.
                    value.Sequence = code.GetNextStringCode(SystemConfig.KeyCodeWidth);
                }

                return Parent.ThisModule.BizLogic.ExaminationMng.ModifyScreening(value);
            }
            catch (Exception e)
            {
                return new KeyText<bool>(false, e.Message);
            }
        }

        public KeyText<bool> DeleteScreening(EnVCExamScreening value)
        {
            try
            {
                return Parent.ThisModule.BizLogic.ExaminationMng.DeleteScreening(value);
            }
            catch (Exception e)
            {
                return new KeyText<bool>(false, e.Message);
            }
        }

        public IList<EnVCExamScreening> QueryScreening(WhereList where)
        {
            return Parent.ThisModule.BizLogic.ExaminationMng.QueryScreening(where);
        }
        #endregion

        #region 考场管理api
        /// <summary>
        /// 当前测验中所有考场
        /// </summary>
        public IList<EnVCExamRoom> ExamRooms(bool isUpdate = false)
        {
            // Room version of Screenings: it reads the rooms of the current examination, already
            // ordered by QueryExamRoom, and repairs their Sequence codes with the same
            // reset-then-renumber rules.
            WhereList where = new WhereList(); ;
            where.Add(new WhereNodeInt(nameof(EnVCExamRoom.SolutionId), Parent.ThisModule.Solution.AutoId));
            where.Add(new WhereNodeInt(nameof(EnVCExamRoom.ExamId), Parent.ThisModule.Examination.AutoId));

            IList<EnVCExamRoom> list = QueryExamRoom(where);
            // If any code is shared by more than one room, every room's code is cleared and saved
            // with updateSequence false, and the next loop renumbers them.
            if (list.Where(item => item.Sequence != null).GroupBy(item => item.Sequence).Count(item => item.Value.Count > 1) > 0)
            {
                //所有考场序号清空，重新按照序号排列
                foreach (EnVCExamRoom room in list)
                {
                    room.Sequence = null;
                    ModifyExamRoom(room, false);
                }
            }

            // With isUpdate false, each room that has no code gets one through ModifyExamRoom.
            // Each of those calls queries the stored rooms again, so every room gets a code above
            // the last one assigned.
            if (!isUpdate)
            {
                //给没有序号的考场排序号
                foreach (EnVCExamRoom room in list.Where(item => string.IsNullOrEmpty(item.Sequence)))
                {
                    ModifyExamRoom(room);
                }
            }
            

            return list;
        }

        public EnVCExamRoom GetRoom(long id)
        {
            WhereList where = new WhereList(); ;
            where.Add(new WhereNodeInt(nameof(EnVCExamRoom.AutoId), id));

            // Returns null when no room has this id. The returned room already has its Squad
            // attached by QueryExamRoom.
            return this.QueryExamRoom(where).FirstOrDefault();
        }

        public KeyText<bool> AddExamRoom(EnVCExamRoom value)
        {
            try
            {
                //如果未设置序号， 则自动判断取一个序号
                if (string.IsNullOrEmpty(value.Sequence))
                {
                    // ExamRooms() may renumber existing rooms first. Max skips null codes and
                    // gives null for an empty list, and GetNextStringCode works from that value.
                    IList<EnVCExamRoom> rooms = ExamRooms();
                    string code = rooms.Max(item => item.Sequence);
                    value.Sequence = code.GetNextStringCode(SystemConfig.KeyCodeWidth);
                }

                return Parent.ThisModule.BizLogic.ExaminationMng.AddExamRoom(value);
            }
            catch (Exception e)
            {
                return new KeyText<bool>(false, e.Message);
            }
        }

        /// <summary>
        /// Adds the rooms one by one and returns only the last result. An earlier failure is not
        /// reported, because AddExamRoom turns its own exceptions into results. An empty list
        /// returns null.
        /// </summary>
        public KeyText<bool> AddExamRooms(IList<EnVCExamRoom> values)
        {
            try
            {
                KeyText<bool> key = null;
                foreach (EnVCExamRoom room in values)
                {
                    // Each room gets its code from the stored maximum at the time of its own
                    // insert, so the rooms in a batch receive rising codes.
                    key = AddExamRoom(room);
                }

                return key;
            }
            catch (Exception e)
            {
                return new KeyText<bool>(false, e.Message);
            }
        }

        /// <summary>
        /// updateSequence false skips code assignment, so an empty Sequence is stored as empty.
        /// ExamRooms relies on this when it clears duplicate codes.
        /// </summary>
        public KeyText<bool> ModifyExamRoom(EnVCExamRoom value, bool updateSequence = true)
        {
            try
            {
                //如果未设置序号， 则自动判断取一个序号
                if (string.IsNullOrEmpty(value.Sequence) & updateSequence)
                {
                    // ExamRooms(true) avoids a second numbering pass and so keeps ModifyExamRoom
                    // and ExamRooms from calling each other endlessly.
                    IList<EnVCExamRoom> rooms = ExamRooms(true);
                    string code = rooms.Max(item => item.Sequence);
                    value.Sequence = code.GetNextStringCode(SystemConfig.KeyCodeWidth);
                }

                return Parent.ThisModule.BizLogic.ExaminationMng.ModifyExamRoom(value);
            }
            catch (Exception e)
            {
                return new KeyText<bool>(false, e.Message);
            }
        }

        public KeyText<bool> DeleteExamRoom(EnVCExamRoom value)
        {
            try
            {
                return Parent.ThisModule.BizLogic.ExaminationMng.DeleteExamRoom(value);
            }
            catch (Exception e)
            {
                return new KeyText<bool>(false, e.Message);
            }
        }

        public IList<EnVCExamRoom> QueryExamRoom(WhereList where)
        {
            //查询班级信息
            IList<EnVCExamRoom> lst = Parent.ThisModule.BizLogic.ExaminationMng.QueryExamRoom(where);
            // A Squad is attached only to rooms with a positive SquadId; rooms without a squad
            // keep whatever Squad value the query returned.
            foreach (EnVCExamRoom room in lst)
            {
                if (room.SquadId > 0)
                {
                    room.Squad = Parent.ThisModule.BaseDataMng.GradeAndSquadMng.GetSquad(room.SquadId);
                }
            }

            // Results are always ordered by their Sequence string. This is an ordinal-style string
            // order, so codes only sort numerically if they share one width.
            return lst.OrderBy(item => item.Sequence).ToList();
        }
        #endregion

        #region 测验科目
        /// <summary>
        /// Here and in the subject, ban and static-teacher writes below, success is reported
        /// whenever the business call does not throw. Any value the call returns is ignored.
        /// </summary>
        public KeyText<bool> AddScreeningSubject(IList<EnVCExamSubject> values)
        {
            try
            {
                Parent.ThisModule.BizLogic.ExaminationMng.AddScreeningSubject(values);
                return new KeyText<bool>(true);
            }
            catch (Exception e)
            {
                return new KeyText<bool>(false, e.Message);
            }
        }

        /// <summary>
        /// Forwards the filter and the new values together in one call.
        /// </summary>
        public KeyText<bool> DeleteWhereAddScreeningSubject(WhereList where, IList<EnVCExamSubject> values)
        {
            try
            {
                Parent.ThisModule.BizLogic.ExaminationMng.DeleteWhereAddScreeningSubject(where, values);
                return new KeyText<bool>(true);
            }
            catch (Exception e)
            {
                return new KeyText<bool>(false, e.Message);
            }
        }

        public KeyText<bool> AddScreeningSubject(EnVCExamSubject value)
        {
            try
            {
                Parent.ThisModule.BizLogic.ExaminationMng.AddScreeningSubject(value);
                return new KeyText<bool>(true);
            }
            catch (Exception e)
            {
                return new KeyText<bool>(false, e.Message);
            }
        }

        public KeyText<bool> ModifyScreeningSubject(EnVCExamSubject value)
        {
            try
            {
                Parent.ThisModule.BizLogic.ExaminationMng.ModifyScreeningSubject(value);
                return new KeyText<bool>(true);
            }
            catch (Exception e)
            {
                return new KeyText<bool>(false, e.Message);
            }
        }

        public KeyText<bool> DeleteScreeningSubject(EnVCExamSubject value)
        {
            try
            {
                Parent.ThisModule.BizLogic.ExaminationMng.DeleteScreeningSubject(value);
                return new KeyText<bool>(true);
            }
            catch (Exception e)
            {
                return new KeyText<bool>(false, e.Message);
            }
        }

        public IList<EnVCExamSubject> QueryScreeningSubject(WhereList where)
        {
            // For each subject entry, this fetches the base subject and the screening in separate
            // queries, one pair per entry.
            IList<EnVCExamSubject> list = Parent.ThisModule.BizLogic.ExaminationMng.QueryScreeningSubject(where);
            //获取科目基础信息
            foreach (EnVCExamSubject item in list)
            {
                item.Subject = Parent.ThisModule.BaseDataMng.SubjectMng.GetSubject(item.SubjectId);
                item.Screening = GetScreening(item.ScreeningId);
            }

            return list;
        }

        /// <summary>
        /// 测验科目列表
        /// </summary>
        public IList<EnVCExamSubject> Subjects()
        {
            // nameof yields only the member name "SolutionId", so the field used in this filter is
            // the same as in the other filters, even though EnVCExamination is named here.
            WhereList where = new WhereList(); ;
            where.Add(new WhereNodeInt(nameof(EnVCExamination.SolutionId), Parent.ThisModule.Solution.AutoId));
            where.Add(new WhereNodeInt(nameof(EnVCExamSubject.ExamId), Parent.ThisModule.Examination.AutoId));

            return this.QueryScreeningSubject(where);
        }

        /// <summary>
        /// 剔除监考教师列表
        /// </summary>
        public IList<EnVCScreeningBanTeacher> BanTeachers()
        {
            WhereList where = new WhereList(); ;
            where.Add(new WhereNodeInt(nameof(EnVCExamination.SolutionId), Parent.ThisModule.Solution.AutoId));
            where.Add(new WhereNodeInt(nameof(EnVCScreeningBanTeacher.ExamId), Parent.ThisModule.Examination.AutoId));

            return QueryTeacherBan(where);
        }

        /// <summary>
        /// 剔除监考教师列表
        /// </summary>
        public IList<EnVCScreeningBanTeacher> QueryTeacherBan(WhereList where)
        {
            // Each ban row is joined to its teacher record.
            IList<EnVCScreeningBanTeacher> list = Parent.ThisModule.BizLogic.ExaminationMng.QueryTeacherBan(where);
            //获取基础数据
            foreach (EnVCScreeningBanTeacher item in list)
            {
                item.Teacher = Parent.ThisModule.BaseDataMng.TeacherMng.GetTeacher(item.TeacherId);
            }

            // Rows whose teacher can no longer be found are dropped from the result rather than
            // returned with a null Teacher.
            return list.Where(item => item.Teacher != null).ToList();
        }

        /// <summary>
        /// 剔除监考教师列表
        /// </summary>
        public KeyText<bool> DeleteWhereAndAddTeacherBans(WhereList where, IList<EnVCScreeningBanTeacher> values)
        {
            try
            {
                Parent.ThisModule.BizLogic.ExaminationMng.DeleteWhereAndAddTeacherBans(where, values);
                return new KeyText<bool>(true);
            }
            catch (Exception e)
            {
                return new KeyText<bool>(false, e.Message);
            }
        }

        /// <summary>
        /// 指定监考教师
        /// </summary>
        public IList<EnVCScreeningStaticTeacher> StaticTeachers()
        {
            // Filters by the current solution and examination. As with the other list methods, a
            // null current examination makes this throw before any query runs.
            WhereList where = new WhereList();
            where.Add(new WhereNodeInt(nameof(EnVCExamination.SolutionId), Parent.ThisModule.Solution.AutoId));
            where.Add(new WhereNodeInt(nameof(EnVCScreeningStaticTeacher.ExamId), Parent.ThisModule.Examination.AutoId));

            return QueryTeacherStatic(where);
        }

        /// <summary>
        /// 指定监考教师
        /// </summary>
        public IList<EnVCScreeningStaticTeacher> QueryTeacherStatic(WhereList where)
        {
            IList<EnVCScreeningStaticTeacher> list = Parent.ThisModule.BizLogic.ExaminationMng.QueryTeacherStatic(where);
            //获取基础数据
            foreach (EnVCScreeningStaticTeacher item in list)
            {
                // Static assignments are joined to teachers the same way as bans, and entries
                // without a teacher record are left out below.
                item.Teacher = Parent.ThisModule.BaseDataMng.TeacherMng.GetTeacher(item.TeacherId);
            }

            return list.Where(item => item.Teacher != null).ToList();
        }

        /// <summary>
        /// 指定监考教师
        /// </summary>
        public KeyText<bool> DeleteWhereAndAddTeacherStatics(WhereList where, IList<EnVCScreeningStaticTeacher> values)
        {
            try
            {
                Parent.ThisModule.BizLogic.ExaminationMng.DeleteWhereAndAddTeacherStatics(where, values);
                return new KeyText<bool>(true);
            }
            catch (Exception e)
            {
                return new KeyText<bool>(false, e.Message);
            }
        }
        #endregion

        #region 科目安排
        public KeyText<bool> CopySubjectToAct(WhereList where)
        {
            // A null filter defaults to the current solution and examination. This block runs
            // outside the try, so a missing current examination throws to the caller instead of
            // coming back as a failed result.
            if (where == null)
            {
                where = new WhereList();
                where.Add(new WhereNodeInt(nameof(EnVCExamination.SolutionId), Parent.ThisModule.Solution.AutoId));
                where.Add(new WhereNodeInt(nameof(EnVCExamSubject.ExamId), Parent.ThisModule.Examination.AutoId));
            }
            
            try
            {
                // The result comes directly from the business layer, not from a fixed success
                // value.
                return Parent.ThisModule.BizLogic.ExaminationMng.CopySubjectToAct(where);
            }
            catch (Exception e)
            {
                return new KeyText<bool>(false, e.Message);
            }
        }

        public IList<EnVCExamSubjectAct> SubjectActs()
        {
            // Lists the arrangements of the current examination, with their related data filled in
            // by QuerySubjectActs.
            WhereList where = new WhereList(); ;
            where.Add(new WhereNodeInt(nameof(EnVCExamination.SolutionId), Parent.ThisModule.Solution.AutoId));
            where.Add(new WhereNodeInt(nameof(EnVCExamSubjectAct.ExamId), Parent.ThisModule.Examination.AutoId));

            return QuerySubjectActs(where);
        }

        public IList<EnVCExamSubjectAct> QuerySubjectActs(WhereList where)
        {
            IList<EnVCExamSubjectAct> list = Parent.ThisModule.BizLogic.ExaminationMng.QuerySubjectActs(where);
            foreach (EnVCExamSubjectAct item in list)
            {
                // Each act costs separate lookups for its screening, subject, squad and room.
                item.Screening = GetScreening(item.ScreeningId);
                item.Subject = Parent.ThisModule.BaseDataMng.SubjectMng.GetSubject(item.SubjectId);
                item.Squad = Parent.ThisModule.BaseDataMng.GradeAndSquadMng.GetSquad(item.SquadId);
                // The complete teacher list of every type is fetched again for each act and
                // filtered to the ids in TeacherIds. Ids with no matching teacher are simply
                // absent from Teachers.
                item.Teachers = Parent.ThisModule.BaseDataMng.TeacherMng.ListTeacher(Data.Common.TeacherType.All).Where(tea => item.TeacherIds.Contains(tea.AutoId)).ToList();
                item.Room = GetRoom(item.RoomId);
            }

            return list;
        }

        public KeyText<bool> UpdateSubjectActs(IList<EnVCExamSubjectAct> acts)
        {
            try
            {
                // The whole list is passed in one call to UpdateSubjects, and its result is
                // returned as it is.
                return Parent.ThisModule.BizLogic.ExaminationMng.UpdateSubjects(acts);
            }
            catch (Exception e)
            {
                return new KeyText<bool>(false, e.Message);
            }
        }
        #endregion
    }
}
