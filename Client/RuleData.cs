/*
 * Holds two rule tables, lesson plans keyed by a long id and time states keyed by entity
 * identifier, both created empty by the constructor.
 */
using CalnoVia.MINEREX.Model;
using System.Collections.Generic;

internal class RuleData {
    private IDictionary<long, LessonPlan> timeRules;
    private IDictionary<EntityIdf, EntityTimeState> entityRules;
    /// <summary>
    /// Sorted dictionaries give key order when iterated; EntityIdf keys must work with the default
    /// comparer.
    /// </summary>
    public RuleData() {
        SetTimeRules(new SortedDictionary<long, LessonPlan>());
        SetEntityRules(new SortedDictionary<EntityIdf, EntityTimeState>());
    }
    internal IDictionary<long, LessonPlan> GetTimeRules() => timeRules;
    internal void SetTimeRules(IDictionary<long, LessonPlan> value) => timeRules = value;
    internal IDictionary<EntityIdf, EntityTimeState> GetEntityRules() => entityRules;
    internal void SetEntityRules(IDictionary<EntityIdf, EntityTimeState> value) => entityRules = value;
}
