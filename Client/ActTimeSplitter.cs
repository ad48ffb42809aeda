/*
 * Spreads a number of single and double lessons over a number of days and works out per-day lower
 * and upper bounds in minNum and maxNum. The constructor does all the work and picks one of three
 * splits, depending on which count is zero. Bounds cover total periods, with a double counting as
 * two, and the number of singles and doubles a day. days must be nonzero, or the divisions throw.
 */
using CalnoVia.MINEREX.Model;

internal class ActTimeSplitter {
    private int sglCount;
    private int dblCount;
    private int days;
    public LessonsNum minNum;
    public LessonsNum maxNum;
    /// <summary>
    /// With both counts zero the single-only split runs and gives all zeros.
    /// </summary>
    public ActTimeSplitter(int sglCount, int dblCount, int days) {
        this.sglCount = sglCount;
        this.dblCount = dblCount;
        this.days = days;
        if (this.dblCount == 0) {
            SplitSingleOnly();
            return;
        }
        if (this.sglCount == 0) {
            SplitDoubleOnly();
            return;
        }
        SplitMixed();
    }
    private void SplitSingleOnly() {
        int perDay = sglCount / days;
        int rest = sglCount % days;
        minNum.AllActTimes = perDay;
        // Example: 7 singles over 5 days give a minimum of 1 and a maximum of 2 a day.
        maxNum.AllActTimes = perDay + (rest > 0 ? 1 : 0);
        minNum.SglActNum = minNum.AllActTimes;
        maxNum.SglActNum = maxNum.AllActTimes;
    }
    private void SplitDoubleOnly() {
        int perDay = dblCount / days;
        int rest = dblCount % days;
        minNum.AllActTimes = perDay * 2;
        // Each double fills two periods, so a leftover double adds 2 to the total maximum.
        maxNum.AllActTimes = perDay * 2 + (rest > 0 ? 2 : 0);
        minNum.DblActNum = perDay;
        maxNum.DblActNum = perDay + (rest > 0 ? 1 : 0);
    }
    private void SplitMixed() {
        int sglPerDay = sglCount / days;
        int dblPerDay = dblCount / days;
        int sglRest = sglCount % days;
        int dblRest = dblCount % days;
        minNum.AllActTimes = sglPerDay + dblPerDay * 2;
        maxNum.AllActTimes = sglPerDay + dblPerDay * 2;
        // Leftovers fit on separate days, so no day needs more than one; the total maximum grows
        // by a double's 2 if any double is left, else by 1. Example: 3 singles and 1 double over 5
        // days give minimum 0 and maximum 2.
        if (sglRest + dblRest < days) {
            if (dblRest > 0) maxNum.AllActTimes = maxNum.AllActTimes + 2; else if (sglRest > 0) maxNum.AllActTimes = maxNum.AllActTimes + 1;
        } else if (sglRest + dblRest == days) {
            maxNum.AllActTimes = maxNum.AllActTimes + 2;
            minNum.AllActTimes = minNum.AllActTimes + 1;
        } else {
            maxNum.AllActTimes = maxNum.AllActTimes + 3;
            minNum.AllActTimes = minNum.AllActTimes + 1;
        }
        minNum.SglActNum = sglPerDay;
        maxNum.SglActNum = sglPerDay + (sglRest > 0 ? 1 : 0);
        minNum.DblActNum = dblPerDay;
        maxNum.DblActNum = dblPerDay + (dblRest > 0 ? 1 : 0);
    }
}
