/*
 * Holds one process-wide set of swap state in static fields: an active flag, the current
 * DtActSwapAnalysis and the control involved. Every caller shares these values, and each setter
 * simply overwrites them; nothing here clears them.
 */
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX5.ScheduleMng;

static class SwapState
{
    private static bool isConfliced = false;

    internal static bool IsSwapActive()
    {
        return isConfliced;
    }

    internal static void SetSwapActive(bool value)
    {
        isConfliced = value;
    }


    private static DtActSwapAnalysis _swapAnalysis = null;

    internal static DtActSwapAnalysis GetSwapAnalysis()
    {
        return _swapAnalysis;
    }

    internal static void SetSwapAnalysis(DtActSwapAnalysis value)
    {
        _swapAnalysis = value;
    }

    private static System.Windows.Forms.Control cell = null;

    internal static System.Windows.Forms.Control GetSwapControl()
    {
        return SwapState.cell;
    }

    internal static void SetSwapControl(System.Windows.Forms.Control value)
    {
        SwapState.cell = value;
    }

}
