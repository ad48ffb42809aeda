/*
 * Keeps the stored time rows and relation rows of an entity or solution in line with a list the
 * caller passes in. Every write goes through the ORM helper given to the constructor. Each setter
 * loads the current rows, then works in passes: rows that already equal an input item are paired
 * off and left alone, leftover rows are rewritten to hold leftover inputs, any inputs still left
 * are inserted as new rows, and rows still unused are deleted. The private helper methods and the
 * RelationHelper class supply the filter and match predicates these passes use.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.ORM;
using TorsaRen.Framework.Criterion;
using TorsaRen.Trick;
using TorsaRen.Extend;
using System.Security.Cryptography;

/// <summary>
/// Has no state besides the ORM helper, so each call loads the rows it needs afresh and writes its
/// changes at once.
/// </summary>
internal class TimeRuleService
{
    /// <summary>
    /// The one data-access object used for every query, insert, update and delete. It is set once,
    /// in the constructor.
    /// </summary>
    private ORMDbHelperImpl ormdbHelperImpl;
    public TimeRuleService(ORMDbHelperImpl ormdbHelperImpl)
    {
        this.ormdbHelperImpl = ormdbHelperImpl;
    }

    #region 一些实体的简化
    /// <summary>
    /// Makes the stored time rows of one entity and kind hold the given time values, reusing rows
    /// before inserting new ones. It returns true in every case.
    /// </summary>
    public KeyText<bool> SetEntityTimeCell(EntityIdf entityIdf, EntityTimeCellKind kind, IList<VcTime> timeList)
    {
        // Rows are keyed by solution id, kind, entity type name and entity id. Both SetEntityRule
        // overloads query the same four-column key.
        IList<EnVCEntityTimeAbsRule> lineRuleList = this.ormdbHelperImpl.Query<EnVCEntityTimeAbsRule>(
            new WhereList
            {
                new WhereNodeInt( nameof(EnVCEntityTimeAbsRule.SolutionId),entityIdf.SolutionId),
                new WhereNodeInt( nameof(EnVCEntityTimeAbsRule.Kind) ,kind ),
                new WhereNodeString(nameof(EnVCEntityTimeAbsRule.EntityTypeName),entityIdf.EntityTypeName),
                new WhereNodeInt( nameof(EnVCEntityTimeAbsRule.EntityId), entityIdf.EntityId)
            }
        );
        // A null timeList gives a null value list, not an empty one, and that null is handed to
        // CollectionCompare as it is. Entries that IsNotDefault rejects (default, or Value 0) are
        // left out.
        var timeValueList = timeList == null ? null : new List<int>(timeList.Select<VcTime, int>(IsNotDefault, GetValue));
        // Compares the stored TimeValues with the wanted values using plain int equality. Its
        // WillBeRemoved and WillBeAdd sets drive the rest of the method.
        var collectionCompare = new CollectionCompare<int>(lineRuleList.Select<EnVCEntityTimeAbsRule, int>(GetTimeValue), timeValueList, delegate(int x, int y) { return x == y; });
        // Gathers the stored rows whose value is in WillBeRemoved, in query order. Two rows
        // holding the same such value are both gathered.
        var vcLineRuleWillToUpdate = lineRuleList.Where(
            delegate(EnVCEntityTimeAbsRule enVCEntityTimeAbsRule)
            {
                return collectionCompare.WillBeRemoved.Any(delegate(int x) { return enVCEntityTimeAbsRule.TimeValue == x; });
            }//序号不是死锁的，随便换
        ).ToList();

        IEnumerable<int> timeValue = collectionCompare.WillBeAdd;
        // Example: if WillBeAdd holds 11 and 7 and two rows are gathered, 7 is written into the
        // last gathered row and 11 into the one before it. Each of these is an update, not an
        // insert.
        foreach (int item in timeValue.OrderBy(x => x))
        {
            // Rows are taken from the end of the list, so RemoveAt never shifts the remaining
            // elements.
            if (vcLineRuleWillToUpdate.Count > 0)
            {
                vcLineRuleWillToUpdate[vcLineRuleWillToUpdate.Count - 1].TimeValue = item;

                vcLineRuleWillToUpdate[vcLineRuleWillToUpdate.Count - 1].mTime = Data.TimeHelper.GetTime();
                // Only the TimeValue column is named, so the row keeps its other stored columns.
                this.ormdbHelperImpl.Update<EnVCEntityTimeAbsRule>(vcLineRuleWillToUpdate[vcLineRuleWillToUpdate.Count - 1], nameof(EnVCEntityTimeAbsRule.TimeValue));

                vcLineRuleWillToUpdate.RemoveAt(vcLineRuleWillToUpdate.Count - 1);
            }
            else
            {
                // Runs once there are no more gathered rows to reuse. The new row carries the same
                // four key columns that were queried above.
                var entityTimeAbsRule = new EnVCEntityTimeAbsRule
                {
                    SolutionId = entityIdf.SolutionId,
                    Kind = kind,
                    EntityTypeName = entityIdf.EntityTypeName,
                    EntityId = entityIdf.EntityId,
                    TimeValue = item,
                    cTime = Data.TimeHelper.GetTime(),
                };
                this.ormdbHelperImpl.Add<EnVCEntityTimeAbsRule>(entityTimeAbsRule);
            }
        }

        // Gathered rows left after all additions hold values that are no longer wanted, so they
        // are removed.
        if (vcLineRuleWillToUpdate.Count > 0) this.ormdbHelperImpl.Delete_List<EnVCEntityTimeAbsRule>(vcLineRuleWillToUpdate);

        return new KeyText<bool>(true);
    }

    /// <summary>
    /// Same goal as SetEntityTimeCell, done without CollectionCompare. Inputs are paired with rows
    /// by hand in two passes, then the leftovers are inserted or deleted. It returns true in every
    /// case.
    /// </summary>
    public KeyText<bool> SetEntityRule(EntityIdf entityIdf, EntityTimeCellKind kind, IList<VcTime> timeList)
    {
        IList<EnVCEntityTimeAbsRule> lineRuleList = this.ormdbHelperImpl.Query<EnVCEntityTimeAbsRule>(
            new WhereList
            {
                new WhereNodeInt( nameof(EnVCEntityTimeAbsRule.SolutionId),entityIdf.SolutionId),
                new WhereNodeInt( nameof(EnVCEntityTimeAbsRule.Kind) ,kind ),
                new WhereNodeString(nameof(EnVCEntityTimeAbsRule.EntityTypeName),entityIdf.EntityTypeName),
                new WhereNodeInt( nameof(EnVCEntityTimeAbsRule.EntityId), entityIdf.EntityId)
            }
        );

        // Null becomes an empty list, so every stored row is deleted. A non-null list is copied
        // through ToList while default entries are dropped, so the caller's list is never
        // overwritten.
        if (timeList == null) timeList = new List<VcTime>();
        else
        {
        timeList = timeList.Where(delegate(VcTime vcTime) { return vcTime != default(VcTime); }).ToList();
        }
        // First pass: each time takes the first still-free row whose Time equals it. Both slots
        // are then blanked, so that row stays untouched in the database and cannot be paired
        // again.
        for (int i = 0; i < timeList.Count; i++)
        {
            VcTime item = timeList[i];
            if (item != default(VcTime))
                for (int j = 0; j < lineRuleList.Count; j++)
                {
                    if (lineRuleList[j] != null && lineRuleList[j].Time == timeList[i])
                    {
                        timeList[i] = default(VcTime);
                        lineRuleList[j] = null;
                        break;
                    }
                }   
        }

        // Collects rows rewritten in the second pass; they are written later with one Update_List
        // call.
        List<EnVCEntityTimeAbsRule> edit = new List<EnVCEntityTimeAbsRule>();
        // Second pass: each time not yet matched takes over the first row still free, by getting
        // its TimeValue. Example: with stored 900 and 1000 and wanted 1000, 1100 and 1200, 1000
        // pairs off in pass one, 1100 rewrites the 900 row, and 1200 is inserted below.
        for (int i = 0; i < timeList.Count; i++)
        {
            VcTime vcTime = timeList[i];
            if (vcTime != default(VcTime))
                for (int j = 0; j < lineRuleList.Count; j++)
                {
                    if (lineRuleList[j] != null)
                    {
                        EnVCEntityTimeAbsRule enVCEntityTimeAbsRule = lineRuleList[j];
                        enVCEntityTimeAbsRule.TimeValue = timeList[i].Value;
                        edit.Add(lineRuleList[j]);
                        timeList[i] = default(VcTime);
                        lineRuleList[j] = null;
                        break;
                    }
                }
        }

        // Times still non-default here found no row to reuse and become new rows.
        foreach (VcTime item in timeList)
        {
            VcTime vcTime = item;
            if (vcTime != default(VcTime))
            {
                this.ormdbHelperImpl.Add<EnVCEntityTimeAbsRule>(
                    new EnVCEntityTimeAbsRule
                    {
                        SolutionId = entityIdf.SolutionId,
                        Kind = kind,
                        EntityTypeName = entityIdf.EntityTypeName,
                        EntityId = entityIdf.EntityId,
                        TimeValue = item.Value,
                        cTime = Data.TimeHelper.GetTime(),
                    }
                );
            }
        }

        // Slots matched or reused above are null here, so the only entities left in the list are
        // rows with no wanted time.
        if (lineRuleList.Count > 0) this.ormdbHelperImpl.Delete_List<EnVCEntityTimeAbsRule>(lineRuleList);

        // Only TimeValue is written for the reused rows.
        if (edit.Count > 0)
            this.ormdbHelperImpl.Update_List<EnVCEntityTimeAbsRule>(edit, nameof(EnVCEntityTimeAbsRule.TimeValue));

        return new KeyText<bool>(true);
    }

    /// <summary>
    /// Variant for times that carry a rule value and a remark. A row counts as unchanged only when
    /// all three fields are equal.
    /// </summary>
    public KeyText<bool> SetEntityRule(EntityIdf entityIdf, EntityTimeCellKind kind, IList<VcTimeAbsRule> timeList)
    {
        // Returns false with a message, and changes nothing, when the entity does not pass
        // VcAbsRuleLogic.IsContainAbsRule.
        if (!VcAbsRuleLogic.IsContainAbsRule(entityIdf.GetEntity())) return new KeyText<bool>(false, "非假起作用实体");
        IList<EnVCEntityTimeAbsRule> lineRuleList = this.ormdbHelperImpl.Query<EnVCEntityTimeAbsRule>(
            new WhereList
            {
                new WhereNodeInt( nameof(EnVCEntityTimeAbsRule.SolutionId),entityIdf.SolutionId),
                new WhereNodeInt( nameof(EnVCEntityTimeAbsRule.Kind) ,kind ),
                new WhereNodeString(nameof(EnVCEntityTimeAbsRule.EntityTypeName),entityIdf.EntityTypeName),
                new WhereNodeInt( nameof(EnVCEntityTimeAbsRule.EntityId), entityIdf.EntityId)
            }
        );

        if (timeList == null) timeList = new List<VcTimeAbsRule>();
        else
        {
            // Entries with TimeValue 0 or with RuleValue AbsRule.Common are dropped from the copy.
            // Stored rows for such times therefore end up reused or deleted, not kept.
            timeList = timeList.Where(delegate(VcTimeAbsRule vcTimeAbsRule) { return vcTimeAbsRule.TimeValue != 0 && vcTimeAbsRule.RuleValue != AbsRule.Common; }).ToList();
        }
        // Here the outer loop runs over rows and the inner loop over inputs. Each row pairs with
        // the first remaining input that has an equal TimeValue, RuleValue and Remark.
        for (int i = 0; i < lineRuleList.Count; i++)
        {
            if (lineRuleList[i] == null) continue;
            for (int j = 0; j < timeList.Count; j++)
            {
                // Example: a stored row (900, rule X, "a") pairs with an input (900, rule X, "a").
                // With input (900, rule X, "b") it does not pair, and the row is rewritten in the
                // next pass.
                if (timeList[j] != default(VcTimeAbsRule) &&
                    lineRuleList[i].TimeValue == timeList[j].TimeValue &&
                    lineRuleList[i].RuleValue == timeList[j].RuleValue &&
                    lineRuleList[i].Remark == timeList[j].Remark)
                {

                    lineRuleList[i] = null;
                    timeList[j] = default(VcTimeAbsRule);
                    break;
                }
            }   
        }

        // Leftover inputs take over leftover rows in order, and all three value columns are
        // overwritten.
        List<EnVCEntityTimeAbsRule> edit = new List<EnVCEntityTimeAbsRule>();
        for (int i = 0; i < timeList.Count; i++)
        {
            if (timeList[i] != default(VcTimeAbsRule))
            {
                for (int j = 0; j < lineRuleList.Count; j++)
                {
                    if (lineRuleList[j] != null)
                    {
                        EnVCEntityTimeAbsRule enVCEntityTimeAbsRule = lineRuleList[j];
                        enVCEntityTimeAbsRule.TimeValue = timeList[i].TimeValue;
                        enVCEntityTimeAbsRule.RuleValue = timeList[i].RuleValue;
                        enVCEntityTimeAbsRule.Remark = timeList[i].Remark;
                        edit.Add(lineRuleList[j]);
                        timeList[i] = default(VcTimeAbsRule);
                        lineRuleList[j] = null;
                        break;
                    }
                }
            }
        }

        // Inputs still present had no free row and are inserted with their rule and remark.
        foreach (VcTimeAbsRule item in timeList)
        {
            if (item != default(VcTimeAbsRule))
            {
                this.ormdbHelperImpl.Add<EnVCEntityTimeAbsRule>(
                new EnVCEntityTimeAbsRule
                {
                    SolutionId = entityIdf.SolutionId,
                    Kind = kind,
                    EntityTypeName = entityIdf.EntityTypeName,
                    EntityId = entityIdf.EntityId,
                    RuleValue = item.RuleValue,
                    TimeValue = item.TimeValue,
                    Remark = item.Remark,
                    cTime = Data.TimeHelper.GetTime(),
                }
            );
            }
        }

        // As in the other overload, the only entities left in this list are rows that were neither
        // matched nor reused.
        if (lineRuleList.Count > 0) this.ormdbHelperImpl.Delete_List<EnVCEntityTimeAbsRule>(lineRuleList);

        // TimeValue, RuleValue and Remark are all written, because the reuse pass may have changed
        // any of them.
        if (edit.Count > 0)
            this.ormdbHelperImpl.Update_List<EnVCEntityTimeAbsRule>(edit, nameof(EnVCEntityTimeAbsRule.TimeValue), nameof(EnVCEntityTimeAbsRule.RuleValue), nameof(EnVCEntityTimeAbsRule.Remark));

        if (lineRuleList.Count == 0 && edit.Count == 0) return new KeyText<bool>(true);
        return new KeyText<bool>(true);
    }

    /// <summary>
    /// Makes the relations of the given kind that start at entityIdf point at exactly the entities
    /// in entityIdfList. Null entries in that list are ignored.
    /// </summary>
    public KeyText<bool> SetRelation(EntityIdf entityIdf, EntityRelationKind kind, bool queryFrom, IList<EntityIdf> entityIdfList)
    {
        // A null list becomes an empty one, so every relation found by the queries below is
        // deleted.
        if (entityIdfList == null) entityIdfList = new List<EntityIdf>();
        else entityIdfList = new List<EntityIdf>(entityIdfList);//这样可以变化，不影响原来的地方
        EnVCGroupOfRule groupOfRule = null;
        // For a group entity whose stored record has member type EnStudent or EnWaiter,
        // groupOfRule stays non-null. The queries then drop the SolutionId filter and see that
        // group's relations in every solution.
        if (entityIdf.EntityTypeName == Group.EntityTypeName)
        {
            groupOfRule = this.ormdbHelperImpl.Get<EnVCGroupOfRule>(entityIdf.EntityId);
            if (groupOfRule != null)
            {
                if (groupOfRule.MemberTypeName != EnStudent.EntityTypeName && groupOfRule.MemberTypeName != EnWaiter.EntityTypeName)
                    groupOfRule = null;
            }
        }

        IList<EnVCEntityRelation> entityRelationList;
        // With queryFrom set, a second query also loads relations of this kind from other sources
        // of the same type whose ToEntityId is among the targets' ids. Those rows are either taken
        // over by this source or deleted below.
        if (queryFrom)
        {
            WhereList whereList = new WhereList
            {
                new WhereNodeInt( nameof(EnVCEntityRelation.Kind), kind),
                new WhereNodeString( nameof(EnVCEntityRelation.FromEntityTypeName),entityIdf.EntityTypeName),
                new WhereNodeInt( nameof(EnVCEntityRelation.FromEntityId), entityIdf.EntityId)
            };
            if (groupOfRule == null) whereList.Add(new WhereNodeInt(nameof(EnVCEntityRelation.SolutionId), entityIdf.SolutionId));
            entityRelationList = this.ormdbHelperImpl.Query<EnVCEntityRelation>(whereList);

            // The second query matches only ToEntityId, not ToEntityTypeName, against the targets.
            whereList = new WhereList();
            if (groupOfRule == null) whereList.Add(new WhereNodeInt(nameof(EnVCEntityRelation.SolutionId), entityIdf.SolutionId));
            whereList.Add(new WhereNodeInt( nameof(EnVCEntityRelation.Kind) , kind ));
            whereList.Add(new WhereNodeString( nameof(EnVCEntityRelation.FromEntityTypeName),entityIdf.EntityTypeName));
            whereList.Add(new WhereNodeInt( nameof(EnVCEntityRelation.FromEntityId), entityIdf.EntityId)
                {
                    Compare = ValueCompare.UnEqual
                });
            whereList.Add(new WhereNodeIntIn(nameof(EnVCEntityRelation.ToEntityId) , from z in entityIdfList select z.EntityId));
            // Enumerable.Union combines the two results and drops duplicates under the entity's
            // equality.
            entityRelationList = entityRelationList.Union<EnVCEntityRelation>(this.ormdbHelperImpl.Query<EnVCEntityRelation>(whereList)).ToList();
        }
        else
        {
            WhereList whereList = new WhereList
            {
                new WhereNodeInt( nameof(EnVCEntityRelation.Kind) , kind ),
                new WhereNodeString( nameof(EnVCEntityRelation.FromEntityTypeName),entityIdf.EntityTypeName),
                new WhereNodeInt( nameof(EnVCEntityRelation.FromEntityId), entityIdf.EntityId)
            };
            if (groupOfRule == null) whereList.Add(new WhereNodeInt(nameof(EnVCEntityRelation.SolutionId), entityIdf.SolutionId));
            entityRelationList = this.ormdbHelperImpl.Query<EnVCEntityRelation>(whereList);
        }

        // A row counts as already correct only if it starts at this entity's id and its To type
        // and id equal a target. Rows from the second query have another FromEntityId, so they
        // never match here.
        for (int i = 0; i < entityRelationList.Count; i++)
        {
            if (entityRelationList[i] == null) continue;
            for (int j = 0; j < entityIdfList.Count; j++)
                if (entityIdfList[j] != null && entityRelationList[i].FromEntityId == entityIdf.EntityId &&
                    entityRelationList[i].ToEntityTypeName == entityIdfList[j].EntityTypeName &&
                    entityRelationList[i].ToEntityId == entityIdfList[j].EntityId)
                {
                    entityRelationList[i] = null;
                    entityIdfList[j] = null;
                    break;
                }
        }
        // Unmatched targets take over unmatched rows. A reused row gets this entity's id as its
        // source, but keeps its own SolutionId, Kind and FromEntityTypeName.
        List<EnVCEntityRelation> changeEntityRelationList = new List<EnVCEntityRelation>();
        for (int i = 0; i < entityIdfList.Count; i++)
        {
            if (entityIdfList[i] == null) continue;
            for (int j = 0; j < entityRelationList.Count; j++)
                if (entityRelationList[j] != null)
                {
                    entityRelationList[j].FromEntityId = entityIdf.EntityId;
                    entityRelationList[j].ToEntityTypeName = entityIdfList[i].EntityTypeName;
                    entityRelationList[j].ToEntityId = entityIdfList[i].EntityId;

                    changeEntityRelationList.Add(entityRelationList[j]);
                    entityIdfList[i] = null;
                    entityRelationList[j] = null;
                    break;
                }
        }



        // Targets still left become new rows in entityIdf's solution, even when the queries ran
        // across solutions.
        foreach (EntityIdf item in entityIdfList)
        {
            if (item != null)
                this.ormdbHelperImpl.Add<EnVCEntityRelation>(
                    new EnVCEntityRelation
                    {
                        SolutionId = entityIdf.SolutionId,
                        Kind = kind,
                        FromEntityTypeName = entityIdf.EntityTypeName,
                        FromEntityId = entityIdf.EntityId,
                        ToEntityTypeName = item.EntityTypeName,
                        ToEntityId = item.EntityId,
                        cTime = Data.TimeHelper.GetTime(),
                    }
                );
        }

        // Only rows nobody matched or reused are still non-null in this list.
        if (entityRelationList.Count > 0) this.ormdbHelperImpl.Delete_List<EnVCEntityRelation>(entityRelationList);

        // The update writes only the three columns the reuse pass can change.
        if (changeEntityRelationList.Count > 0)
            this.ormdbHelperImpl.Update_List<EnVCEntityRelation>(changeEntityRelationList, nameof(EnVCEntityRelation.FromEntityId), nameof(EnVCEntityRelation.ToEntityTypeName), nameof(EnVCEntityRelation.ToEntityId));

        return new KeyText<bool>(true);
    }

    /// <summary>
    /// 替换 某求解 某关系 的所有
    /// </summary>
    /// <param name="enVCSolution">第一个参数是 方案</param>
    /// <param name="relationList">来自的类型可能并不是方案类</param>
    public KeyText<bool> SetEntityRelation(EnVCSolution enVCSolution, IList<EntityRelation> relationList)
    {
        // An empty or null list returns early and changes nothing. Unlike SetRelation and
        // SyncRelationsByKind, this one never deletes rows that are missing from the list.
        if (relationList == null || relationList.Count == 0) return new KeyText<bool>(true);
        // Loads every relation in the solution, of any kind. Later items are compared only with
        // this snapshot, because rows added in the loop are not appended to it.
        var relationHelper = new RelationHelper();
        relationHelper.relationList = this.ormdbHelperImpl.Query<EnVCEntityRelation>(
            new WhereList
            {
                    new WhereNodeInt( nameof(EnVCEntityRelation.SolutionId),enVCSolution.SolutionId),
            }
        );

        // Drops input relations whose Kind, From and To are already stored, so only new or changed
        // relations are handled.
        relationList = relationList.Where(relationHelper.ContainsSameKindFromTo).ToList();
        foreach (var item in relationList)
        {
            relationHelper.relation = item;
            // At most one stored row with the same Kind and From is used, the first in query
            // order.
            EnVCEntityRelation entityRelation = relationHelper.relationList.FirstOrDefault<EnVCEntityRelation>(relationHelper.EqualsKindFrom);
            if (entityRelation == null)
            {
                // A new row is inserted only when both ends are non-null and have values. Other
                // inputs without a stored row are skipped.
                if (relationHelper.relation.From != null && relationHelper.relation.To != null && relationHelper.relation.From.HasValue && relationHelper.relation.To.HasValue)
                {
                    var listTemp = new EnVCEntityRelation
                    {
                        SolutionId = enVCSolution.AutoId,
                        Kind = relationHelper.relation.Kind,
                    };
                    listTemp.FromEntityTypeName = relationHelper.relation.From.EntityTypeName;
                    listTemp.FromEntityId = relationHelper.relation.From.EntityId;
                    listTemp.ToEntityTypeName = relationHelper.relation.To.EntityTypeName;
                    listTemp.ToEntityId = relationHelper.relation.To.EntityId;
                    foreach (var iceMS in relationHelper.relationList)
                    {
                        // Returns false at once when a loaded row's AutoId equals the new row's
                        // AutoId. Relations handled earlier in the loop stay written.
                        if (iceMS.AutoId == listTemp.AutoId) return new KeyText<bool>(false);
                    }
                    listTemp.cTime = Data.TimeHelper.GetTime();
                    this.ormdbHelperImpl.Add<EnVCEntityRelation>(listTemp);
                }
            }
            else
            {
                // An input with an empty To deletes the stored relation for that Kind and From.
                if (relationHelper.relation.To == null || !relationHelper.relation.To.HasValue)
                {
                    this.ormdbHelperImpl.Delete<EnVCEntityRelation>(entityRelation);
                    continue;
                }
                // Otherwise only the To columns and mTime change; the row's Kind, From and
                // solution stay as stored.
                entityRelation.ToEntityTypeName = relationHelper.relation.To.EntityTypeName;
                entityRelation.ToEntityId = relationHelper.relation.To.EntityId;
                entityRelation.mTime = Data.TimeHelper.GetTime();
                this.ormdbHelperImpl.Update<EnVCEntityRelation>(entityRelation, nameof(EnVCEntityRelation.ToEntityTypeName), nameof(EnVCEntityRelation.ToEntityId));
            }
        }
        return new KeyText<bool>(true);

    }

    /// <summary>
    /// Replaces all relations of one kind in a solution, keeping at most one target per source from
    /// the input.
    /// </summary>
    public KeyText<bool> SyncRelationsByKind(EnVCSolution solution, EntityRelationKind ralationKind, IList<EntityRelation> relationList)
    {
        RelationHelper relationHelper = new RelationHelper();
        relationHelper.kind = ralationKind;
        // The list is copied, but the EntityRelation objects in it are shared with the caller.
        // Their To is cleared further down.
        if (relationList == null) relationList = new List<EntityRelation>();
        else relationList = new List<EntityRelation>(relationList);

        IList<EnVCEntityRelation> entityRelationList = this.ormdbHelperImpl.Query<EnVCEntityRelation>(
            new WhereList
            {
                    new WhereNodeInt( nameof(EnVCEntityRelation.SolutionId),solution.SolutionId),
                    new WhereNodeInt( nameof(EnVCEntityRelation.Kind), relationHelper.kind),
            }
        );

        // Keeps only relations of the requested kind whose From and To are both non-null.
        relationList = relationList.Where(relationHelper.EqualsKind).ToList();

        // The first relation for each source wins; later ones with the same From are not used in
        // the matching loop.
        SortedDictionary<EntityIdf, EntityRelation> From2Relation = new SortedDictionary<EntityIdf, EntityRelation>();
        foreach (var item in relationList)
            if (!From2Relation.ContainsKey(item.From)) From2Relation.Add(item.From, item);

        var entityRelationToAdd = new List<EnVCEntityRelation>();

        for (int i = 0; i < entityRelationList.Count; i++)
            if (entityRelationList[i] != null)
            {
                // Each stored row's source is looked up among the wanted sources.
                EntityIdf entityIdf = entityRelationList[i].From;
                if (From2Relation.ContainsKey(entityIdf))
                {
                    // When the target is the same, the row is left alone. In both branches the
                    // relation's To is set to null, which marks it as handled for the insert loop.
                    if (entityRelationList[i].To == From2Relation[(entityIdf)].To)
                    {
                        entityRelationList[i] = null;
                        From2Relation[(entityIdf)].To = null;
                    }
                    else
                    {
                        // A changed target is written into the row, which stays in the list for
                        // the update loop below.
                        entityRelationList[i].ToEntityTypeName = From2Relation[entityIdf].To.EntityTypeName;
                        entityRelationList[i].ToEntityId = From2Relation[(entityIdf)].To.EntityId;
                        From2Relation[entityIdf].To = null;
                    }

                }
                else
                {
                    // Rows whose source is no longer wanted go into a spare pool. The pool is
                    // drawn on for new relations before any row is inserted.
                    entityRelationToAdd.Add(entityRelationList[i]);
                    entityRelationList[i] = null;
                }
            }


        // Non-null entries left here are only the rows whose target was rewritten.
        for (int i = 0; i < entityRelationList.Count; i++)
        {
            if (entityRelationList[i] != null)
            {
                entityRelationList[i].mTime = Data.TimeHelper.GetTime();
                this.ormdbHelperImpl.Update<EnVCEntityRelation>(entityRelationList[i], nameof(EnVCEntityRelation.ToEntityTypeName), nameof(EnVCEntityRelation.ToEntityId));
            }
        }

        // Relations whose To was cleared above are skipped. What remains are sources with no
        // stored row, plus later duplicates of a source.
        foreach (var item in relationList)
        {
            if (item.To == null || !item.To.HasValue) continue;
            EnVCEntityRelation enVCEntityRelation = null;
            // Takes the first pooled row still available; its Kind and SolutionId already fit the
            // query.
            for (int i = 0; i < entityRelationToAdd.Count; i++)
                if (entityRelationToAdd[i] != null)
                {
                    enVCEntityRelation = entityRelationToAdd[i];
                    entityRelationToAdd[i] = null;
                    break;
                }
            // With the pool empty, a new row is built in this solution and kind.
            if (enVCEntityRelation == null)
            {
                enVCEntityRelation = new EnVCEntityRelation
                {
                    SolutionId = solution.AutoId,
                    Kind = relationHelper.kind,
                };
            }
            enVCEntityRelation.FromEntityTypeName = item.From.EntityTypeName;
            enVCEntityRelation.FromEntityId = item.From.EntityId;
            enVCEntityRelation.ToEntityTypeName = item.To.EntityTypeName;
            enVCEntityRelation.ToEntityId = item.To.EntityId;
            // AutoId 0 marks a row that was never stored, so it is inserted. A reused pooled row
            // is updated in full. Example: stored X→P and Y→Q with input X→P and Z→R leave X→P
            // untouched and turn the Y row into Z→R, so no row is inserted.
            if (enVCEntityRelation.AutoId == 0)
            {
                enVCEntityRelation.cTime = Data.TimeHelper.GetTime();
                this.ormdbHelperImpl.Add<EnVCEntityRelation>(enVCEntityRelation);
            }
            else
            {
                enVCEntityRelation.mTime = Data.TimeHelper.GetTime();
                this.ormdbHelperImpl.Update<EnVCEntityRelation>(enVCEntityRelation);
            }
        }

        // Pooled rows not reused are deleted; taken slots are null in this list.
        var tempList = entityRelationToAdd;
        if (tempList.Count > 0) this.ormdbHelperImpl.Delete_List<EnVCEntityRelation>(tempList);

        return new KeyText<bool>(true);
    }
    #endregion

    /// <summary>
    /// True only for a non-default VcTime whose Value is not 0. SetEntityTimeCell uses it to skip
    /// empty cells.
    /// </summary>
    private static bool IsNotDefault(VcTime vcTime)
    {
        if (vcTime != default(VcTime)) return vcTime.Value != 0;
        return false;
    }

    private static int GetValue(VcTime vcTime)
    {
        return vcTime.Value;
    }

    private static int GetTimeValue(EnVCEntityTimeAbsRule enVCEntityTimeAbsRule)
    {
        return enVCEntityTimeAbsRule.TimeValue;
    }

    /// <summary>
    /// Type names compared with EntityIdf.EntityTypeName and EnVCGroupOfRule.MemberTypeName; like
    /// every entity type name they are the short class names.
    /// </summary>
    private static class Group
    {
        public static readonly string EntityTypeName = typeof(EnVCGroupOfRule).Name;
    }

    private static class EnStudent
    {
        public const string EntityTypeName = "EnStudent";
    }

    private static class EnWaiter
    {
        public const string EntityTypeName = "EnWaiter";
    }

    /// <summary>
    /// Carries the state that the method-group predicates given to LINQ calls need. Set the field a
    /// predicate reads before passing it.
    /// </summary>
    private sealed class RelationHelper
    {
        /// <summary>
        /// The input relation that EqualsKindFrom and EqualsKindFromTo compare against.
        /// </summary>
        public EntityRelation relation;
        /// <summary>
        /// The kind that EqualsKind requires.
        /// </summary>
        public EntityRelationKind kind;
        /// <summary>
        /// The stored rows that ContainsSameKindFromTo searches.
        /// </summary>
        public IList<EnVCEntityRelation> relationList;

        /// <summary>
        /// Returns true when no stored row has the same Kind, From and To as the relation. A
        /// separate helper is used so this object's relation field is not overwritten while
        /// SetEntityRelation is using it.
        /// </summary>
        public bool ContainsSameKindFromTo(EntityRelation relation)
        {
            RelationHelper relationHelper = new RelationHelper();
            relationHelper.relation = relation;
            return !relationList.Any<EnVCEntityRelation>(relationHelper.EqualsKindFromTo);
        }

        /// <summary>
        /// Matches a stored row on Kind and From only, so SetEntityRelation can find the row whose
        /// target changes.
        /// </summary>
        public bool EqualsKindFrom(EnVCEntityRelation vcRelation)
        {
            if (vcRelation.Kind == relation.Kind) return vcRelation.From == relation.From;
            return false;
        }

        /// <summary>
        /// Matches only when Kind, From and To are all equal.
        /// </summary>
        public bool EqualsKindFromTo(EnVCEntityRelation vcRelation)
        {
            if (vcRelation.Kind == relation.Kind && vcRelation.From == relation.From) return vcRelation.To == relation.To;
            return false;
        }

        /// <summary>
        /// Accepts relations of the set kind that have both ends non-null.
        /// </summary>
        public bool EqualsKind(EntityRelation entityRelation)
        {
            if (entityRelation.Kind == kind && entityRelation.From != null) return entityRelation.To != null;
            return false;
        }
    }
}
