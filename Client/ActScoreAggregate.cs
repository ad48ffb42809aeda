/*
 * Holds up to four ActScore totals (squad activity, day, time and share) and merges another
 * aggregate into them. Add works slot by slot: an empty slot takes a clone of the other
 * aggregate's score, and a filled slot calls AddScore with it. Repeated Add calls can therefore
 * build up a running total from several aggregates, and no slot is filled until some input
 * supplies a value.
 */
using CalnoVia.MINEREX.Model;

public class ActScoreAggregate
{
    /// <summary>
    /// Reached only through their Get/Set pairs, which Add uses just like the public squad
    /// property.
    /// </summary>
    ActScore dayScore;
    ActScore timeScore;
    ActScore shareScore;

    /// <summary>
    /// 班级活动
    /// </summary>
    public ActScore SquadActScore { get; set; }

    /// <summary>
    /// 增加
    /// </summary>
    /// <param name="score"></param>
    public void Add(ActScoreAggregate score)
    {
        // A null argument leaves the aggregate unchanged.
        if (score != null)
        {
            // When this slot is empty it stores the other's Clone() result, not its reference, or
            // stays null if the other slot is also null. When it is filled, AddScore receives the
            // other's slot even when that slot is null.
            if (SquadActScore == null)
                SquadActScore = score.SquadActScore == null ? null : score.SquadActScore.Clone();
            else
                SquadActScore.AddScore(score.SquadActScore);
            // The day, time and share slots follow the same fill-or-add rule, each on its own.
            if (GetDayScore() == null)
                SetDayScore(score.GetDayScore() == null ? null : score.GetDayScore().Clone());
            else
                GetDayScore().AddScore(score.GetDayScore());
            if (GetTimeScore() == null)
                SetTimeScore(score.GetTimeScore() == null ? null : score.GetTimeScore().Clone());
            else
                GetTimeScore().AddScore(score.GetTimeScore());
            if (GetShareScore() == null)
                SetShareScore(score.GetShareScore() == null ? null : score.GetShareScore().Clone());
            else
                GetShareScore().AddScore(score.GetShareScore());
        }
    }

    public ActScore GetDayScore()
    {
        return dayScore;
    }

    public void SetDayScore(ActScore value)
    {
        dayScore = value;
    }

    public ActScore GetTimeScore()
    {
        return timeScore;
    }

    public void SetTimeScore(ActScore value)
    {
        timeScore = value;
    }

    public ActScore GetShareScore()
    {
        return shareScore;
    }

    public void SetShareScore(ActScore value)
    {
        shareScore = value;
    }
}
