/*
 * Holds three collections that callers set and read: lesson acts keyed by a long id, a set of
 * entity identifiers, and time matrices of lesson acts keyed by a long id. Nothing is created
 * here, so each stays null until its setter is called.
 */
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using System.Collections.Generic;

internal class LessonActStore {
    private IDictionary<long, EnVCLessonAct> lessonActs;
    private TorsaRen.Extend.ISet20<CalnoVia.MINEREX.Model.EntityIdf> entityIdfs;
    private IDictionary<long, VcTimeMatrix<EnVCLessonAct>> matrices;
    internal IDictionary<long, CalnoVia.MINEREX.Model.EnVCLessonAct> GetLessonActs() => lessonActs;
    internal void SetLessonActs(IDictionary<long, CalnoVia.MINEREX.Model.EnVCLessonAct> value) => lessonActs = value;
    internal TorsaRen.Extend.ISet20<CalnoVia.MINEREX.Model.EntityIdf> GetEntityIdfs() => entityIdfs;
    internal void SetEntityIdfs(TorsaRen.Extend.ISet20<CalnoVia.MINEREX.Model.EntityIdf> value) => entityIdfs = value;
    internal IDictionary<long, VcTimeMatrix<EnVCLessonAct>> GetMatrices() => matrices;
    internal void SetMatrices(IDictionary<long, VcTimeMatrix<EnVCLessonAct>> value) => matrices = value;
}
