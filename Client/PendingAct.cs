/*
 * Pairs a lesson act with a time matrix of operations.
 */
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX5.ScheduleMng;

internal class PendingAct {
    public EnVCLessonAct lessonAct;
    public VcTimeMatrix<DtOperation> matrix;
}
