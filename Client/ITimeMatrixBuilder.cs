/*
 * Builds an integer time matrix from a lesson activity and an operation matrix.
 */
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX5.ScheduleMng;

interface ITimeMatrixBuilder
{
    VcTimeMatrix<int> Build(EnVCLessonAct lessonAct, VcTimeMatrix<DtOperation> matrix);
}
