/*
 * Pairs an operation kind with the day and period it applies to.
 */
using CalnoVia.MINEREX5.ScheduleMng;

internal struct OperationSlot
{
    public DtOperationKind operationKind;
    public int Day;
    public int Period;
}
