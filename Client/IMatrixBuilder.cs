/*
 * Declares a builder that turns a lesson object and an operation time matrix into an integer time
 * matrix.
 */
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ScheduleMng;
using CalnoVia.MINEREX5.ScheduleMng;

internal interface IMatrixBuilder
{
    VcTimeMatrix<int> BuildMatrix(EnVCLessonActEgn enVclessonActEgn, VcTimeMatrix<DtOperation> vcTimeMatrix);
}
