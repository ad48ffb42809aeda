using CalnoVia.MINEREX.Model;

/// <summary>
/// Tally of rule hits for one placement: clashes plus counts per rule level, combined by Add,
/// Subtract and the weighted score.
/// </summary>
internal class ActScore {
    private int ClashNum;
    private int stopV;
    private int illV;
    private int fineV;
    private int bestV;
    public int GetClashNum() => ClashNum;
    public void SetClashNum(int value) => ClashNum = value;
    public int GetStopV() => stopV;
    public void SetStopV(int value) => stopV = value;
    public int GetillV() => illV;
    public void SetillV(int value) => illV = value;
    public int GetFineV() => fineV;
    public void SetFineV(int value) => fineV = value;
    public int GetBestV() => bestV;
    public void SetBestV(int value) => bestV = value;
    public override string ToString() => (GetClashNum() > 0 ? "授课冲突" : GetRuleType().ToString()) + "段:简忌=" + GetClashNum() + ",禁忌=" + GetStopV() + ",差忌=" + GetillV() + ",失忌=" + GetFineV() + ",满忌=" + GetBestV();
    /// <summary>
    /// Reports the most severe level present, checked in the order Stop, ill, Best, Fine; Unknown
    /// only when all four counts are zero or below. Clashes are ignored here.
    /// </summary>
    public AbsRule GetRuleType() {
        if (GetStopV() <= 0) {
            if (GetillV() <= 0) {
                if (GetBestV() <= 0) {
                    if (GetFineV() <= 0) return AbsRule.Unknown;
                    return AbsRule.Fine;
                }
                return AbsRule.Best;
            }
            return AbsRule.ill;
        }
        return AbsRule.Stop;
    }
    /// <summary>
    /// Compares only clashes plus Stop counts; a lower total returns Best, a higher one Stop, a tie
    /// Unknown.
    /// </summary>
    public AbsRule AddRule(ActScore ascore) {
        int own = GetClashNum() + GetStopV();
        int other = ascore.GetClashNum() + ascore.GetStopV();
        if (own < other) return AbsRule.Best; else if (own > other) return AbsRule.Stop; else return AbsRule.Unknown;
    }
    /// <summary>
    /// Same first test as AddRule, then breaks ties by fewer ill hits, then more Best hits, then
    /// more Fine hits. Example: both totals 1, ill 0 vs 2 gives Fine.
    /// </summary>
    public AbsRule Compare(ActScore ascore) {
        int own = GetClashNum() + GetStopV();
        int other = ascore.GetClashNum() + ascore.GetStopV();
        if (own < other) return AbsRule.Best; else if (own > other) return AbsRule.Stop; else if (GetillV() < ascore.GetillV()) return AbsRule.Fine; else if (GetillV() > ascore.GetillV()) return AbsRule.ill; else if (GetBestV() > ascore.GetBestV()) return AbsRule.Best; else if (GetBestV() < ascore.GetBestV()) return AbsRule.ill; else if (GetFineV() > ascore.GetFineV()) return AbsRule.Fine; else if (GetFineV() < ascore.GetFineV()) return AbsRule.ill; else return AbsRule.Unknown;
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
    /// Unknown and any other value leave the tally unchanged.
    /// </summary>
    public void AddRule(AbsRule rule) {
        if (rule == AbsRule.Stop) {
            SetStopV(GetStopV() + 1);
            return;
        }
        if (rule == AbsRule.ill) {
            SetillV(GetillV() + 1);
            return;
        }
        if (rule == AbsRule.Fine) {
            SetFineV(GetFineV() + 1);
            return;
        }
        if (rule == AbsRule.Best) SetBestV(GetBestV() + 1);
    }
    public void Subtract(ActScore ascore) {
        if (ascore != null) {
            SetClashNum(GetClashNum() - ascore.GetClashNum());
            SetStopV(GetStopV() - ascore.GetStopV());
            SetillV(GetillV() - ascore.GetillV());
            SetFineV(GetFineV() - ascore.GetFineV());
            SetBestV(GetBestV() - ascore.GetBestV());
        }
    }
    public int GetCountForRule(AbsRule rule) {
        if (rule == AbsRule.Stop) return GetStopV(); else if (rule == AbsRule.ill) return GetillV(); else if (rule == AbsRule.Fine) return GetFineV(); else if (rule == AbsRule.Best) return GetBestV(); else return 0;
    }
    /// <summary>
    /// Clash and Stop weigh -2, ill -1, Fine +1, Best +2. Example: 1 clash, 1 ill, 2 Best gives -2
    /// - 1 + 4 = 1.
    /// </summary>
    public int GetWeightedScore() {
        int score = GetClashNum() * -2;
        score += GetStopV() * -2;
        score += GetillV() * -1;
        score += GetFineV();
        return score + GetBestV() * 2;
    }
    /// <summary>
    /// Shallow copy; all fields are ints, so the copy is independent.
    /// </summary>
    public ActScore Clone() => MemberwiseClone() as ActScore;
}
