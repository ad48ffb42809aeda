/*
 * Keeps a tally of rule outcomes for a schedule: a clash count plus counts of Estop, Ill, Fine and
 * Best hits. Tallies are built up one outcome at a time with AddRule(AbsRule), or merged and
 * unmerged field by field with Add and Subtract, where a null argument is ignored. Two tallies can
 * be ranked against each other with AddRule(ActScore) or Compare, or reduced to one number with
 * GetWeightedScore.
 */
using CalnoVia.MINEREX.Model;

public partial class ActScore {
    public int GetClashNum() => clashNum;
    public void SetClashNum(int value) => clashNum = value;
    public int GetStopV() => estopScore;
    public void SetStopV(int value) => estopScore = value;
    public int GetillV() => IllScore;
    public void SetillV(int value) => IllScore = value;
    public int GetFineV() => FineScore;
    public void SetFineV(int value) => FineScore = value;
    public int GetBestV() => BestScore;
    public void SetBestV(int value) => BestScore = value;
    /// <summary>
    /// Uses a fixed label when any clash is counted and the rule type otherwise, then lists all
    /// five counts.
    /// </summary>
    public override string ToString() => (GetClashNum() > 0 ? "授课冲突" : GetRuleType().ToString()) + "段:简忌=" + GetClashNum() + ",禁忌=" + GetStopV() + ",差忌=" + GetillV() + ",失忌=" + GetFineV() + ",满忌=" + GetBestV();
    /// <summary>
    /// Compares only clashes plus Estop counts; a lower total returns Best, a higher one Estop, a
    /// tie Common.
    /// </summary>
    public AbsRule AddRule(ActScore ascore) {
        int own = GetClashNum() + GetStopV();
        int other = ascore.GetClashNum() + ascore.GetStopV();
        if (own < other) return AbsRule.Best; else if (own > other) return AbsRule.Estop; else return AbsRule.Common;
    }
    /// <summary>
    /// Ranks by clashes plus Estop first (lower gives Best, higher Estop), then fewer Ill gives
    /// Fine, then more Best gives Best, then more Fine gives Fine; any worse step gives Ill and a
    /// full tie gives Common. Example: own clash 0 and stop 1 against clash 1 and stop 0 ties at 1,
    /// so Ill 2 against 3 decides and gives Fine.
    /// </summary>
    public AbsRule Compare(ActScore ascore) {
        int own = GetClashNum() + GetStopV();
        int other = ascore.GetClashNum() + ascore.GetStopV();
        if (own < other) return AbsRule.Best; else if (own > other) return AbsRule.Estop; else if (GetillV() < ascore.GetillV()) return AbsRule.Fine; else if (GetillV() > ascore.GetillV()) return AbsRule.Ill; else if (GetBestV() > ascore.GetBestV()) return AbsRule.Best; else if (GetBestV() < ascore.GetBestV()) return AbsRule.Ill; else if (GetFineV() > ascore.GetFineV()) return AbsRule.Fine; else if (GetFineV() < ascore.GetFineV()) return AbsRule.Ill; else return AbsRule.Common;
    }
    public void Add(ActScore ascore) {
        if (ascore != null) {
            SetClashNum(GetClashNum() + ascore.GetClashNum());
            SetStopV(GetStopV() + ascore.GetStopV());
            SetillV(GetillV() + ascore.GetillV());
            SetFineV(GetFineV() + ascore.GetFineV());
            SetBestV(GetBestV() + ascore.GetBestV());
        }
    }
    /// <summary>
    /// Common and any other value leave the tally unchanged.
    /// </summary>
    public void AddRule(AbsRule rule) {
        if (rule == AbsRule.Estop) {
            SetStopV(GetStopV() + 1);
            return;
        }
        if (rule == AbsRule.Ill) {
            SetillV(GetillV() + 1);
            return;
        }
        if (rule == AbsRule.Fine) {
            SetFineV(GetFineV() + 1);
            return;
        }
        if (rule == AbsRule.Best) SetBestV(GetBestV() + 1);
    }
    /// <summary>
    /// Undoes Add field by field; nothing clamps, so counts can go below zero.
    /// </summary>
    public void Subtract(ActScore ascore) {
        if (ascore != null) {
            SetClashNum(GetClashNum() - ascore.GetClashNum());
            SetStopV(GetStopV() - ascore.GetStopV());
            SetillV(GetillV() - ascore.GetillV());
            SetFineV(GetFineV() - ascore.GetFineV());
            SetBestV(GetBestV() - ascore.GetBestV());
        }
    }
    /// <summary>
    /// Clashes have no AbsRule here, so Common and any other value give 0.
    /// </summary>
    public int GetCountForRule(AbsRule rule) {
        if (rule == AbsRule.Estop) return GetStopV(); else if (rule == AbsRule.Ill) return GetillV(); else if (rule == AbsRule.Fine) return GetFineV(); else if (rule == AbsRule.Best) return GetBestV(); else return 0;
    }
    /// <summary>
    /// Weights are clash and Estop -2, Ill -1, Fine +1, Best +2. Example: 1 clash, 2 Fine and 1
    /// Best give -2 + 2 + 2 = 2.
    /// </summary>
    public int GetWeightedScore() {
        int score = GetClashNum() * -2;
        score += GetStopV() * -2;
        score += GetillV() * -1;
        score += GetFineV();
        return score + GetBestV() * 2;
    }
}
