/*
 * Validates and prepares imported base data and lesson-arrangement data, then hands it to the
 * engine's business logic and refreshes the client state. ImportBaseData walks six optional lists
 * in a fixed order: grades, squads, subjects, areas, classrooms and resources. For each list it
 * stops the whole import on the first Create or Reverse entry whose record already exists. It also
 * fills in a missing Sequence on each Create entry. Only after every list passes does it call
 * BizLogic; then it reloads the manager's buffer, sets IsModified and calls
 * TrySynchronizationClientModule.
 */
using System;
using System.Linq;
using TorsaRen;
using TorsaRen.DB;
using TorsaRen.Extend;
using CalnoVia.MINEREX.Model;
using TorsaRen.Action;

namespace CalnoVia.MINEREX5.SolutionEngine
{
    //08.导入－导出

    public class SolutionImportMng
    {
        /// <summary>
        /// Engine supplying every manager, the BizLogic layer and the Solution used below; it is
        /// assigned only in the constructor.
        /// </summary>
        internal ISolutionEngine ThisModule { get; private set; }

        #region 导入－导出

        public SolutionImportMng(ISolutionEngine thisModule)
        {
            this.ThisModule = thisModule;
        }

        /// <summary>
        /// Returns the KeyText produced by BizLogic, or a false KeyText with a message naming the
        /// first clashing record, in which case nothing is sent to BizLogic.
        /// </summary>
        public KeyText<bool> ImportBaseData(ImportDataContainerBaseData data, EventHandler<ProgressEventArgs> progressHandler)
        {
            // An empty container counts as success and skips the import, the reload and the
            // synchronization entirely.
            if (!data.HasData)
                return new KeyText<bool>(true);

            if (data.GradeList != null && data.GradeList.Count > 0)
            {
                var allGrade = this.ThisModule.BaseDataMng.GradeAndSquadMng.ListGrade();
                // Seeds the code counter from the existing grades' Sequence values via
                // TelriRio2.Max, so generated codes follow on from what is already stored.
                var seqGrade = TelriRio2.Max(allGrade, grade => grade.Sequence);
                foreach (var o in data.GradeList)
                {
                    // Only Create and Reverse entries are checked for clashes; entries with any
                    // other DbCrud key skip both this check and the sequence step.
                    if (o.Key == DbCrud.Create || o.Key == DbCrud.Reverse)
                    {
                        // 检测还原的年级里是否有重名记录
                        if (this.ThisModule.BaseDataMng.GradeAndSquadMng.IsExistGrade(o.Value))
                            return new KeyText<bool>(false, "还原数据时年级「" + o.Value.Name + "」已经存在。");
                    }
                    // Sequences assigned here stay on the imported objects even if a later list
                    // aborts the import with a clash.
                    if (o.Key == DbCrud.Create && string.IsNullOrEmpty(o.Value.Sequence))
                    {
                        // 导入的年级如果没有编号，则重新生成编号
                        o.Value.Sequence = ExStringCode.GetNextStringCode(seqGrade, Chars.String_WJ);
                        // Carrying the last generated code forward means two blank-sequence grades
                        // in one batch get successive codes after the current maximum instead of
                        // the same one.
                        seqGrade = o.Value.Sequence;
                    }
                }
            }

            // Squads follow the same pattern as grades, with their own counter seeded from the
            // existing squads.
            if (data.SquadList != null && data.SquadList.Count > 0)
            {
                var allSquad = this.ThisModule.BaseDataMng.GradeAndSquadMng.ListSquad();
                var seqSquad = TelriRio2.Max(allSquad, squad => squad.Sequence);
                foreach (var o in data.SquadList)
                {
                    if (o.Key == DbCrud.Create || o.Key == DbCrud.Reverse)
                    {
                        // 检测还原的班级里是否有重名记录
                        if (this.ThisModule.BaseDataMng.GradeAndSquadMng.IsExistSquad(o.Value))
                            return new KeyText<bool>(false, "还原数据时班级「" + o.Value.Name + "」已经存在。");
                    }
                    if (o.Key == DbCrud.Create && string.IsNullOrEmpty(o.Value.Sequence))
                    {
                        // 导入的班级如果没有编号，则重新生成编号
                        o.Value.Sequence = ExStringCode.GetNextStringCode(seqSquad, Chars.String_WJ);
                        seqSquad  = o.Value.Sequence;
                    }
                }
            }

            // Subjects follow the same pattern, checked through SubjectMng rather than
            // GradeAndSquadMng.
            if (data.SubjectList != null && data.SubjectList.Count > 0)
            {
                var allSubject = this.ThisModule.BaseDataMng.SubjectMng.ListSubject();
                var seqSubject = TelriRio2.Max(allSubject, subject => subject.Sequence);
                foreach (var o in data.SubjectList)
                {
                    if (o.Key == DbCrud.Create || o.Key == DbCrud.Reverse)
                    {
                        // 检测还原的科目里是否有重名记录
                        if (this.ThisModule.BaseDataMng.SubjectMng.IsExistSubject(o.Value))
                            return new KeyText<bool>(false, "还原数据时科目「" + o.Value.Name + "」已经存在。");
                    }
                    if (o.Key == DbCrud.Create && string.IsNullOrEmpty(o.Value.Sequence))
                    {
                        // 导入的科目如果没有编号，则重新生成编号
                        o.Value.Sequence = ExStringCode.GetNextStringCode(seqSubject, Chars.String_WJ);
                        seqSubject = o.Value.Sequence;
                    }
                }
            }

            // Areas and then classrooms are checked through AreaAndClassroomMng, each with its own
            // independent counter.
            if (data.AreaList != null && data.AreaList.Count > 0)
            {
                var allArea = this.ThisModule.BaseDataMng.AreaAndClassroomMng.ListArea();
                var seqArea = TelriRio2.Max(allArea, area => area.Sequence);
                foreach (var o in data.AreaList)
                {
                    if (o.Key == DbCrud.Create || o.Key == DbCrud.Reverse)
                    {
                        // 检测还原的场地里是否有重名记录
                        if (this.ThisModule.BaseDataMng.AreaAndClassroomMng.IsExistArea(o.Value))
                            return new KeyText<bool>(false, "还原数据时场地「" + o.Value.Name + "」已经存在。");
                    }
                    if (o.Key == DbCrud.Create && string.IsNullOrEmpty(o.Value.Sequence))
                    {
                        // 导入的场地如果没有编号，则重新生成编号
                        o.Value.Sequence = ExStringCode.GetNextStringCode(seqArea, Chars.String_WJ);
                        seqArea = o.Value.Sequence;
                    }
                }
            }
            if (data.ClassroomList != null && data.ClassroomList.Count > 0)
            {
                var allClassroom = this.ThisModule.BaseDataMng.AreaAndClassroomMng.ListClassroom();
                var seqClassroom = TelriRio2.Max(allClassroom, room => room.Sequence);
                foreach (var o in data.ClassroomList)
                {
                    if (o.Key == DbCrud.Create || o.Key == DbCrud.Reverse)
                    {
                        // 检测还原的教室里是否有重名记录
                        if (this.ThisModule.BaseDataMng.AreaAndClassroomMng.IsExistClassroom(o.Value))
                            return new KeyText<bool>(false, "还原数据时教室「" + o.Value.Name + "」已经存在。");
                    }
                    if (o.Key == DbCrud.Create && string.IsNullOrEmpty(o.Value.Sequence))
                    {
                        // 导入的教室如果没有编号，则重新生成编号
                        o.Value.Sequence = ExStringCode.GetNextStringCode(seqClassroom, Chars.String_WJ);
                        seqClassroom = o.Value.Sequence;
                    }
                }
            }
            // Resources are the last list checked before the import runs.
            if (data.ResourceList != null && data.ResourceList.Count > 0)
            {
                var allResource = this.ThisModule.BaseDataMng.ResourceMng.ListResource();
                var seqResource = TelriRio2.Max(allResource, room => room.Sequence);
                foreach (var o in data.ResourceList)
                {
                    if (o.Key == DbCrud.Create || o.Key == DbCrud.Reverse)
                    {
                        // 检测还原的资源里是否有重名记录
                        if (this.ThisModule.BaseDataMng.ResourceMng.IsExistResource(o.Value))
                            return new KeyText<bool>(false, "还原数据时资源「" + o.Value.Name + "」已经存在。");
                    }
                    if (o.Key == DbCrud.Create && string.IsNullOrEmpty(o.Value.Sequence))
                    {
                        // 导入的资源如果没有编号，则重新生成编号
                        o.Value.Sequence = ExStringCode.GetNextStringCode(seqResource, Chars.String_WJ);
                        seqResource = o.Value.Sequence;
                    }
                }
            }

            // 执行导入
            var result = this.ThisModule.BizLogic.BaseData.ImportBaseData(this.ThisModule.Solution, data);

            // These three steps run whether or not the import succeeded. The buffer reload comes
            // first so that the synchronization sees the freshly imported rows.
            this.ThisModule.BaseDataMng.ReLoadClientDataBuf();
            this.ThisModule.BaseDataMng.IsModified = true;
            this.ThisModule.TrySynchronizationClientModule();

            return result;
        }

        /// <summary>
        /// Unlike base data, lesson arrangements get no clash check or sequence filling here; the
        /// data goes straight to BizLogic.LessonMng.
        /// </summary>
        public KeyText<bool> ImportLsnArrange(ImportDataContainerLsnArrange data, EventHandler<ProgressEventArgs> progressHandler)
        {
            if (!data.HasData)
                return new KeyText<bool>(true);

            var result = this.ThisModule.BizLogic.LessonMng.ImportLsnArrange(this.ThisModule.Solution, data);

            // Refreshes LessonMng rather than BaseDataMng, then marks it modified and synchronizes
            // in the same order as the base-data import.
            this.ThisModule.LessonMng.ReLoadClientDataBuf(false);
            this.ThisModule.LessonMng.IsModified = true;
            this.ThisModule.TrySynchronizationClientModule();

            return result;
        }
        #endregion
    }
}
