/*
 * Compares an imported TheBaseDataMng with the locally stored data and records, for each row, a
 * merge entry holding the imported NewValue, the stored CurrentValue and a DataMergeResult.
 * RunImport drives the work: init replaces missing imported lists with empty ones, MergeBaseData
 * builds the squad, grade, subject, teacher, classroom and group entries plus name lookups, and
 * MergeLessonCounts then checks lesson rows against those lookups, so the two must run in that
 * order. Rows are matched by name, and leftover stored rows become ToDelete entries. Rows whose
 * result is IsSame, ToAdd or ToUpdate count as importable and get consecutive sequence codes.
 * Callers read the resulting lists through the getters, and InvalidNumber counts the duplicate or
 * failed entries.
 */
using System;
using System.Collections.Generic;

using TorsaRen;
using TorsaRen.Extend;

using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI.VC3.ImportData;
using System.Runtime.CompilerServices;
using CalnoVia.MINEREX4.ClientUI;

/// <summary>
/// Holds the merge results of the last RunImport call in its fields; each call to MergeBaseData and
/// MergeLessonCounts replaces every list with a fresh one instead of adding to the old results.
/// </summary>
internal class ImportDataMerger
{
    /// <summary>
    /// Flag that is only read and written through GetBusy and SetBusy; nothing in the merge steps
    /// checks it.
    /// </summary>
    private bool isBusy = false;
    /// <summary>
    /// Maps an importable squad's grade name to the set of squad names in that grade.
    /// preGradeSquadsubject fills it, and MergeLessonCounts uses it to reject a grade-subject count
    /// whose grade has no importable squad.
    /// </summary>
    private IDictionary<string, TorsaRen.Extend.HashSet20<string>> grade2squad;
    /// <summary>
    /// Maps each importable squad name to its grade name, which can be null or empty. Resource rows
    /// use it to find their grade.
    /// </summary>
    private IDictionary<string, string> squad2grade;

    /// <summary>
    /// Names of the imported subjects, teachers and classrooms whose result is IsSame, ToAdd or
    /// ToUpdate. MergeLessonCounts checks references against these sets.
    /// </summary>
    private HashSet20<string> subjectmergenames;
    private HashSet20<string> teachermergenames;
    private HashSet20<string> classroommergenames;

    /// <summary>
    /// One merge list per kind of row. Each holds entries for imported rows first, in input order,
    /// and then ToDelete entries for stored rows that matched nothing.
    /// </summary>
    private IList<EtpGradeMerge> grademerges;
    private IList<EtpGradeSquadMerge> gradesquadmerges;
    private IList<EtpSubjectMerge> subjectmergeList;
    private IList<EtpTeacherMerge> teachermerges;
    private IList<EtpClassroomMerge> classroommerges;
    private IList<EtpGroupOfRuleMerge> grouprulemerges;
    private IList<EtpGradeSubjectActCountMerge> gradesubjectActcountmerges;
    private IList<EtpSquadSubjectResourceMerge> squadsubjectresourcemerges;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal bool GetBusy()
    {
        return this.isBusy;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void SetBusy(bool busy)
    {
        this.isBusy = busy;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void MergeGroupRules()
    {
        // Group membership is gathered only from subjects and teachers that will be imported. An
        // empty, duplicate or ToDelete row adds nothing to any group.
        foreach (var sm in this.GetSMlist())
        {
            if (sm.MergeResult == DataMergeResult.IsSame || sm.MergeResult == DataMergeResult.ToAdd || sm.MergeResult == DataMergeResult.ToUpdate)
            {
                //合并学科分组
                List<string> gnames = new List<string>
                {
                    sm.NewValue.GroupName1,
                    sm.NewValue.GroupName2,
                    sm.NewValue.GroupName3
                };
                // The three group slots of a subject are passed together. merge_SubjectGroup skips
                // empty slots and files the subject name under each named group of type
                // EnVCSubject.
                merge_SubjectGroup(typeof(EnVCSubject).Name, gnames, sm.NewValue.Name);
            }
        }
        foreach (var tm in this.GetTeacherMerges())
        {
            if (tm.MergeResult == DataMergeResult.IsSame || tm.MergeResult == DataMergeResult.ToAdd || tm.MergeResult == DataMergeResult.ToUpdate)
            {
                //合并学科
                List<string> gnames = new List<string>
                {
                    tm.NewValue.GroupName1,
                    tm.NewValue.GroupName2,
                    tm.NewValue.GroupName3
                };
                merge_SubjectGroup(typeof(EnVCTeacher).Name, gnames, tm.NewValue.Name);
            }
        }

        // merge_grouprules must run after both merge_SubjectGroup loops. Its ToDelete entries have
        // no NewValue, and the lookup in merge_SubjectGroup reads NewValue without checking it.
        IList<EnVCGroupOfRule> localrules;
        localrules = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ListGroupOfRule(typeof(EnVCSubject));
        merge_grouprules(typeof(EnVCSubject).Name, localrules);

        localrules = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ListGroupOfRule(typeof(EnVCTeacher));
        // Subject groups and teacher groups are merged separately, so a subject group and a
        // teacher group with the same name stay two different entries.
        merge_grouprules(typeof(EnVCTeacher).Name, localrules);

        //处理成员，本地整组删除的情况
        foreach (var gm in this.GetGrouprulemerges())
        {
            // Entries still at Unknown get their result from whether merge_grouprules attached a
            // stored group. Without one the entry is ToAdd; with one it is IsSame, and any member
            // change is carried by IsUpdateMemberList instead of ToUpdate.
            if (gm.MergeResult == DataMergeResult.Unknown)
            {
                if (gm.CurrentValue == null)
                {
                    gm.MergeResult = DataMergeResult.ToAdd;
                }
                else
                {
                    gm.MergeResult = DataMergeResult.IsSame;
                }
            }
        }
    }

    /// <summary>
    /// Attaches stored groups of one member type to the imported group entries with the same name
    /// and type. Stored groups with no imported counterpart are added as ToDelete. For a matched
    /// group, IsUpdateMemberList is set when the stored member names differ from the imported ones
    /// as sets, so order and repeats are ignored.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void merge_grouprules(string membertypename, IList<EnVCGroupOfRule> localrules)
    {
        foreach (EnVCGroupOfRule rule in localrules)
        {
            // Matching needs both the name and the member type to agree, because each group was
            // registered under the type of its members.
            int pos = GetGrouprulemerges().IndexOf(delegate(EtpGroupOfRuleMerge grpRuleMerge)
            {
                // Entries created here as ToDelete have no NewValue, so they must be skipped when
                // searching.
                if (grpRuleMerge.NewValue != null)
                {
                    if (grpRuleMerge.NewValue.Name == rule.Name)
                    {
                        return grpRuleMerge.NewValue.MemberTypeName == membertypename;
                    }
                }
                return false;
            });

            if (pos < 0)
            {
                this.GetGrouprulemerges().Add(new EtpGroupOfRuleMerge
                {
                    CurrentValue = rule,
                    MergeResult = DataMergeResult.ToDelete,
                });
            }
            else
            {
                EtpGroupOfRuleMerge groupRuleMerge = this.GetGrouprulemerges()[pos];
                groupRuleMerge.CurrentValue = rule;
                //成员列表内容有变化时需要刷新
                List<string> ivals = new List<string>();
                // Rebuilds the stored member list as entity names, so it can be compared with the
                // imported MemberList. That list holds subject or teacher names, not ids.
                var list = VC4WinFmApp.SolutionEngine.CurrentDataProviderRlnAndRule().TryGetMemberListByGroupOfRuleId(rule.AutoId);
                foreach (var member in list)
                {
                    var block = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().GetEntity(member);
                    ivals.Add(block.Name);
                }
                var set1 = groupRuleMerge.MemberList.ToHashSet();
                var set2 = ivals.ToHashSet();
                groupRuleMerge.IsUpdateMemberList = !set1.ElementEquals(set2);
            }
        }
    }

    /// <summary>
    /// Adds one member name to every non-empty group name in grpNames, creating a group entry the
    /// first time a name and member type pair is seen. If a member lists the same group twice, its
    /// name is added twice. The set comparison in merge_grouprules ignores that repeat.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void merge_SubjectGroup(string membertypename, List<string> grpNames, string name)
    {
        foreach (var gname in grpNames)
        {
            if (!string.IsNullOrEmpty(gname))
            {
                int pos = this.GetGrouprulemerges().IndexOf(delegate(EtpGroupOfRuleMerge grpRuleMerge)
                {
                    // Reads NewValue without a null check. At this point the list holds only
                    // entries built here, so every entry has a NewValue.
                    if (grpRuleMerge.NewValue.Name == gname)
                    {
                        return grpRuleMerge.NewValue.MemberTypeName == membertypename;
                    }
                    return false;
                });

                if (pos >= 0)
                {
                    this.GetGrouprulemerges()[pos].MemberList.Add(name);
                    continue;
                }
                // A new group entry sets only NewValue and MemberList. CurrentValue and
                // MergeResult are filled later by merge_grouprules and MergeGroupRules.
                var grprule = new EtpGroupOfRuleMerge { 
                    NewValue = new EnVCGroupOfRule { 
                        Name = gname,
                        MemberTypeName = membertypename
                    },
                    MemberList = new List<string>{ name }
                };
                this.GetGrouprulemerges().Add(grprule);
            }
        }
    }

    /// <summary>
    /// Builds all base-data merge entries. bdm1 is the imported data and bdm2 the local copy.
    /// Matching consumes bdm2's squad, subject, teacher and classroom lists by setting matched
    /// slots to null.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void MergeBaseData(TheBaseDataMng bdm1, TheBaseDataMng bdm2)
    {
        // Resets the six base-data lists so results from an earlier run are not mixed in. The two
        // lesson-count lists are reset in MergeLessonCounts.
        SetGrademerges(new List<EtpGradeMerge>());
        SetGrouprulemerges(new List<EtpGroupOfRuleMerge>());
        SetGradesquadmerges(new List<EtpGradeSquadMerge>());
        SetSMlist(new List<EtpSubjectMerge>());
        SetTeacherMerges(new List<EtpTeacherMerge>());
        SetClassroommerges(new List<EtpClassroomMerge>());

        //按班级，学科，老师，讲师课室顺序保存结果
        MergeGradesquad(bdm1, bdm2);
        // Subjects and teachers must be merged before MergeGroupRules, which reads their results
        // and group names. preGradeSquadsubject goes last because it reads the squad, subject,
        // teacher and classroom results.
        MergeSubject(bdm1, bdm2);
        MergeTeacher(bdm1, bdm2);
        MergeClassroom(bdm1, bdm2);
        MergeGroupRules();
        preGradeSquadsubject();
    }
    /// <summary>
    /// Merges squads and also derives grade entries from the grade names of importable squads,
    /// since grades are not read from the imported data directly.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void MergeGradesquad(TheBaseDataMng bdm1, TheBaseDataMng bdm2)
    {
        //初始化
        HashSet20<string> pxgradesquadnames = new HashSet20<string>();
        // Every imported squad gets an entry, even a rejected one, so the list keeps a row for
        // each input row in input order.
        foreach (EtpGradeSquad gradeSquad in bdm1.GetGradeSquadList())
        {
            EtpGradeSquadMerge grsm = new EtpGradeSquadMerge();
            this.GetGradesquadmerges().Add(grsm);
            grsm.NewValue = gradeSquad;
            if (string.IsNullOrEmpty(gradeSquad.SquadName))//无班级名称结果为IsEmpty
            {
                grsm.MergeResult = DataMergeResult.IsEmpty;
                continue;
            }
            // Only the first occurrence of a name is matched against local data; repeats are
            // marked IsDuplicate, which InvalidNumber counts, while empty names become IsEmpty,
            // which it does not count.
            if (pxgradesquadnames.Contains(gradeSquad.SquadName))
            {
                grsm.MergeResult = DataMergeResult.IsDuplicate;
                continue;
            }

            pxgradesquadnames.Add(gradeSquad.SquadName);
            // Null slots are skipped because squads matched earlier have been nulled out in the
            // local list.
            int pos = bdm2.GetGradeSquadList().IndexOf(delegate(EtpGradeSquad gradesqud0)
            {
                if (gradesqud0 != null)
                {
                    return gradesqud0.SquadName == gradeSquad.SquadName;
                }
                return false;
            });

            if (pos < 0)
            {
                grsm.MergeResult = DataMergeResult.ToAdd;
                continue;
            }

            grsm.CurrentValue = bdm2.GetGradeSquadList()[pos];
            // Nulling the matched slot keeps one stored squad from matching a second imported
            // squad. It also leaves only the unmatched squads for the ToDelete loop below.
            bdm2.GetGradeSquadList()[pos] = null;

            // Null and empty strings are treated as equal here, so a field that is null on one
            // side and empty on the other still gives IsSame.
            if ((gradeSquad.GradeName ?? "") == (grsm.CurrentValue.GradeName ?? "")
                && (gradeSquad.SquadShortName ?? "") == (grsm.CurrentValue.SquadShortName ?? "")
                && (gradeSquad.SquadManager ?? "") == (grsm.CurrentValue.SquadManager ?? ""))
            {
                grsm.MergeResult = DataMergeResult.IsSame;
            }
            else
            {
                grsm.MergeResult = DataMergeResult.ToUpdate;
            }
        }

        // Whatever is still non-null in the local list had no imported counterpart, so it is kept
        // as a ToDelete entry carrying only CurrentValue.
        foreach (EtpGradeSquad gradeSquad in bdm2.GetGradeSquadList())
        {
            if (gradeSquad != null)
            {
                EtpGradeSquadMerge grsm = new EtpGradeSquadMerge { CurrentValue = gradeSquad, MergeResult = DataMergeResult.ToDelete };
                GetGradesquadmerges().Add(grsm);
            }
        }
        // Sequence codes start from a string-table value and are advanced with
        // ExStringCode.GetNextStringCode, once for each importable row.
        string seq = StringTable.StringTable.x18ZyIKtY(11184);
        // Only rows that will be imported get a sequence code; IsEmpty, IsDuplicate and ToDelete
        // rows are skipped, so the codes stay consecutive over the imported rows in list order.
        foreach (EtpGradeSquadMerge gradesquadmerge in GetGradesquadmerges())
        {
            if (gradesquadmerge.MergeResult == DataMergeResult.IsSame || gradesquadmerge.MergeResult == DataMergeResult.ToAdd || gradesquadmerge.MergeResult == DataMergeResult.ToUpdate)
            {
                gradesquadmerge.Sequence = seq;
                seq = ExStringCode.GetNextStringCode(seq, StringTable.StringTable.x18ZyIKtY(11184));
                // A grade entry is created the first time an importable squad names a grade. An
                // empty grade name or one already listed adds nothing. Example: squads with grades
                // G1, G1 and G2 in that order give the grades G1 and G2, in that order. A grade
                // named only by an empty or duplicate squad row never becomes a grade.
                if (string.IsNullOrEmpty(gradesquadmerge.NewValue.GradeName)
                    || GetGrademerges().Any(delegate(EtpGradeMerge fm)
                {
                    if (fm.NewValue != null)
                    {
                        return fm.NewValue.Name == gradesquadmerge.NewValue.GradeName;
                    }
                    return false;
                }))
                {
                    continue;
                }
                this.GetGrademerges().Add(new EtpGradeMerge
                {
                    NewValue = new EnVCGrade
                    {
                        Name = gradesquadmerge.NewValue.GradeName
                    }
                });
            }
        }
        seq = StringTable.StringTable.x18ZyIKtY(11184);
        // At this point the list holds only derived grades, so each of them gets a sequence code.
        // The ToDelete grades added below get none.
        foreach (EtpGradeMerge gm in GetGrademerges())
        {
            gm.NewValue.Sequence = seq;//自动给年级编号
            seq = ExStringCode.GetNextStringCode(seq, StringTable.StringTable.x18ZyIKtY(11184));//生成下一个编号
            // Derived grades are matched against stored grades by name: a hit is IsSame,
            // otherwise the grade is new.
            gm.CurrentValue = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetGrade(gm.NewValue.Name);
            if (gm.CurrentValue == null)
            {
                gm.MergeResult = DataMergeResult.ToAdd;
            }
            else
            {
                gm.MergeResult = DataMergeResult.IsSame;
            }

        }
        // Stored grades that no derived grade claimed are kept as ToDelete; the check compares
        // AutoId, because only CurrentValue is set on those entries.
        foreach (EnVCGrade grade in VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().EachGrade())
        {
            if (!GetGrademerges().Any(delegate(EtpGradeMerge fm)
            {
                if (fm.CurrentValue != null)
                {
                    return fm.CurrentValue.AutoId == grade.AutoId;
                }
                return false;
            }))
            {
                GetGrademerges().Add(new EtpGradeMerge
                {
                    CurrentValue = grade,
                    MergeResult = DataMergeResult.ToDelete
                });
            }
        }

    }

    /// <summary>
    /// Merges subjects the same way as squads: empty names give IsEmpty, repeated names give
    /// IsDuplicate, and the first occurrence is matched against the stored subjects by name.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void MergeSubject(TheBaseDataMng bdm1, TheBaseDataMng bdm2)
    {
        //初始化
        HashSet20<string> pxsubjectnames = new HashSet20<string>();
        foreach (EtpSubject subject in bdm1.GetSubjectList())
        {
            EtpSubjectMerge sm = new EtpSubjectMerge();
            this.GetSMlist().Add(sm);
            sm.NewValue = subject;
            if (string.IsNullOrEmpty(subject.Name))
            {
                sm.MergeResult = DataMergeResult.IsEmpty;
                continue;
            }
            if (pxsubjectnames.Contains(subject.Name))
            {
                sm.MergeResult = DataMergeResult.IsDuplicate;
                continue;
            }

            pxsubjectnames.Add(subject.Name);
            int pos = bdm2.GetSubjectList().IndexOf(delegate(EtpSubject localSubject)
            {
                if (localSubject != null)
                {
                    return localSubject.Name == subject.Name;
                }
                return false;
            });
            if (pos < 0)
            {
                sm.MergeResult = DataMergeResult.ToAdd;
                continue;
            }
            // Like the squad merge, the matched stored slot is nulled, so each stored subject
            // pairs with at most one imported subject.
            sm.CurrentValue = bdm2.GetSubjectList()[pos];
            bdm2.GetSubjectList()[pos] = null;

            List<string> cugNames = new List<string>
            {
                sm.CurrentValue.GroupName1,
                sm.CurrentValue.GroupName2,
                sm.CurrentValue.GroupName3
            };
            List<string> rdsGroupNames = new List<string>
            {
                sm.NewValue.GroupName1,
                sm.NewValue.GroupName2,
                sm.NewValue.GroupName3
            };
            // Reorders the stored subject's group names in place to line up with the imported
            // ones. The result is written back to CurrentValue and does not affect IsSame versus
            // ToUpdate.
            merge_SubjectArray(rdsGroupNames, cugNames);
            sm.CurrentValue.GroupName1 = cugNames[0];
            sm.CurrentValue.GroupName2 = cugNames[1];
            sm.CurrentValue.GroupName3 = cugNames[2];
            // Only ShortName decides between IsSame and ToUpdate. A null and an empty value count
            // as equal.
            if ((subject.ShortName ?? "") == (sm.CurrentValue.ShortName ?? ""))
            {
                sm.MergeResult = DataMergeResult.IsSame;
            }
            else
            {
                sm.MergeResult = DataMergeResult.ToUpdate;
            }
        }
        foreach (EtpSubject nsubject in bdm2.GetSubjectList())
        {
            if (nsubject != null)
            {
                EtpSubjectMerge sm = new EtpSubjectMerge { CurrentValue = nsubject, MergeResult = DataMergeResult.ToDelete };
                GetSMlist().Add(sm);
            }

        }
        string seq = StringTable.StringTable.x18ZyIKtY(11184);
        foreach (EtpSubjectMerge subjectMerge in GetSMlist())
        {
            if (subjectMerge.MergeResult == DataMergeResult.IsSame || subjectMerge.MergeResult == DataMergeResult.ToAdd || subjectMerge.MergeResult == DataMergeResult.ToUpdate)
            {
                subjectMerge.Sequence = seq;
                seq = ExStringCode.GetNextStringCode(seq, StringTable.StringTable.x18ZyIKtY(11184));
            }
        }
    }

    /// <summary>
    /// Rewrites chNames, the stored group names, so that any name also present in szNames, the
    /// imported names, sits at the same index. The other stored names fill the empty slots. Example
    /// with all three stored names non-empty: stored [A,B,C] and imported [B,null,A] give B at 0
    /// and A at 2, then C fills slot 1, so the result is [B,C,A]. Names found only in szNames are
    /// not copied in.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void merge_SubjectArray(List<string> szNames, List<string> chNames)
    {
        // NotNullStr and str2str are passed to ToHashSet. The set is taken before the slots are
        // cleared, because clearing would lose the names.
        HashSet20<string> cuset = chNames.ToHashSet(NotNullStr, str2str);
        for (int i = 0; i < chNames.Count; i++)
        {
            // All slots are emptied first, so each name is placed again exactly once: either at
            // its matching imported position or in a free slot.
            chNames[i] = null;
        }

        for (int i = 0; i < szNames.Count; i++)
        {
            string szname = szNames[i];
            if (!string.IsNullOrEmpty(szname) && cuset.Contains(szname))
            {
                cuset.Remove(szname);
                chNames[i] = szname;
            }
        }

        //剩下没用的名称放到空位置
        foreach (string chname in cuset)
        {
            // Each leftover name takes the first empty slot. Every placed name used one slot and
            // left the set, so the leftovers always fit in the three slots.
            for (int i = 0; i < szNames.Count; i++)
            {
                if (string.IsNullOrEmpty(chNames[i]))
                {
                    chNames[i] = chname;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Merges teachers by name in the same way as subjects, including the group-name reordering,
    /// but without comparing any other field.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void MergeTeacher(TheBaseDataMng bdm1, TheBaseDataMng bdm2)
    {
        //初始化
        HashSet20<string> pxteachernames = new HashSet20<string>();
        foreach (EtpTeacher teacher in bdm1.GetTeacherList())
        {
            EtpTeacherMerge tm = new EtpTeacherMerge();
            this.GetTeacherMerges().Add(tm);
            tm.NewValue = teacher;
            if (string.IsNullOrEmpty(teacher.Name))
            {
                tm.MergeResult = DataMergeResult.IsEmpty;
                continue;
            }
            if (pxteachernames.Contains(teacher.Name))
            {
                tm.MergeResult = DataMergeResult.IsDuplicate;
                continue;
            }

            pxteachernames.Add(teacher.Name);
            int pos = bdm2.GetTeacherList().IndexOf(delegate(EtpTeacher localTeacher)
            {
                if (localTeacher != null)
                {
                    return localTeacher.Name == teacher.Name;
                }
                return false;
            });
            if (pos < 0)
            {
                tm.MergeResult = DataMergeResult.ToAdd;
                continue;
            }
            tm.CurrentValue = bdm2.GetTeacherList()[pos];
            bdm2.GetTeacherList()[pos] = null;

            List<string> cugnames = new List<string>()
            {
                tm.CurrentValue.GroupName1,
                tm.CurrentValue.GroupName2,
                tm.CurrentValue.GroupName3
            };
            List<string> rdsgnames = new List<string>
            {
                tm.NewValue.GroupName1,
                tm.NewValue.GroupName2,
                tm.NewValue.GroupName3
            };
            // As with subjects, only CurrentValue's group order changes; the imported NewValue
            // keeps its own group names.
            merge_SubjectArray(rdsgnames, cugnames);
            tm.CurrentValue.GroupName1 = cugnames[0];
            tm.CurrentValue.GroupName2 = cugnames[1];
            tm.CurrentValue.GroupName3 = cugnames[2];

            // Teachers are always IsSame once found by name; differences in their group names
            // are folded in above rather than marked as a change.
            tm.MergeResult = DataMergeResult.IsSame;
        }

        foreach (EtpTeacher teacher in bdm2.GetTeacherList())
        {
            if (teacher != null)
            {
                EtpTeacherMerge tm = new EtpTeacherMerge { CurrentValue = teacher, MergeResult = DataMergeResult.ToDelete };
                GetTeacherMerges().Add(tm);
            }
        }

        string seq = StringTable.StringTable.x18ZyIKtY(11184);
        foreach (EtpTeacherMerge tm in GetTeacherMerges())
        {
            if (tm.MergeResult == DataMergeResult.IsSame || tm.MergeResult == DataMergeResult.ToAdd || tm.MergeResult == DataMergeResult.ToUpdate)
            {
                tm.Sequence = seq;
                seq = ExStringCode.GetNextStringCode(seq, StringTable.StringTable.x18ZyIKtY(11184));
            }
        }
    }

    /// <summary>
    /// Merges classrooms by name. TheTypeText is the only field compared.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void MergeClassroom(TheBaseDataMng bdm1, TheBaseDataMng bdm2)
    {
        //初始化
        HashSet20<string> pxclassroomnames = new HashSet20<string>();
        foreach (EtpClassroom classroom in bdm1.GetClassroomList())
        {
            EtpClassroomMerge cm = new EtpClassroomMerge();
            this.GetClassroommerges().Add(cm);
            cm.NewValue = classroom;
            if (string.IsNullOrEmpty(classroom.Name))
            {
                cm.MergeResult = DataMergeResult.IsEmpty;
                continue;
            }
            if (pxclassroomnames.Contains(classroom.Name))
            {
                cm.MergeResult = DataMergeResult.IsDuplicate;
                continue;
            }

            pxclassroomnames.Add(classroom.Name);
            int pos = bdm2.GetClassroomList().IndexOf(delegate(EtpClassroom localClassroom)
            {
                if (localClassroom != null)
                {
                    return localClassroom.Name == classroom.Name;
                }
                return false;
            });
            if (pos < 0)
            {
                cm.MergeResult = DataMergeResult.ToAdd;
                continue;
            }
            cm.CurrentValue = bdm2.GetClassroomList()[pos];
            bdm2.GetClassroomList()[pos] = null;

            // Null and empty TheTypeText values count as equal, so a null on one side and empty on
            // the other gives IsSame.
            if ((classroom.TheTypeText ?? "") == (cm.CurrentValue.TheTypeText ?? ""))
            {
                cm.MergeResult = DataMergeResult.IsSame;
            }
            else
            {
                cm.MergeResult = DataMergeResult.ToUpdate;
            }
        }


        foreach (EtpClassroom classroom in bdm2.GetClassroomList())
        {
            if (classroom != null)
            {
                EtpClassroomMerge cm = new EtpClassroomMerge { CurrentValue = classroom, MergeResult = DataMergeResult.ToDelete };
                GetClassroommerges().Add(cm);
            }

        }
        //序号处理
        string seq = StringTable.StringTable.x18ZyIKtY(11184);

        // Like the other base-data lists, only importable classrooms get a sequence code, so the
        // codes have no gaps across those rows.
        foreach (EtpClassroomMerge classroomMerge in GetClassroommerges())
        {
            if (classroomMerge.MergeResult == DataMergeResult.IsSame || classroomMerge.MergeResult == DataMergeResult.ToAdd || classroomMerge.MergeResult == DataMergeResult.ToUpdate)
            {
                classroomMerge.Sequence = seq;
                seq = ExStringCode.GetNextStringCode(seq, StringTable.StringTable.x18ZyIKtY(11184));
            }
        }
    }

    /// <summary>
    /// Builds the lookups that MergeLessonCounts relies on. These come only from importable rows,
    /// so a lesson row that refers to an empty, duplicate or ToDelete item fails its relation
    /// check.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void preGradeSquadsubject()
    {
        #region 预处理全班级学科课次数表
        grade2squad = new Dictionary<string, TorsaRen.Extend.HashSet20<string>>();
        squad2grade = new Dictionary<string, string>();
        //年级下拥有班级
        foreach (var gsm in GetGradesquadmerges())
        {
            // Squad names reaching this point are unique and non-empty, because empties and
            // repeats were marked IsEmpty or IsDuplicate. The Add below therefore never meets a
            // repeated key.
            if (gsm.MergeResult == DataMergeResult.IsSame || gsm.MergeResult == DataMergeResult.ToAdd || gsm.MergeResult == DataMergeResult.ToUpdate)
            {
                //班级映射年级
                squad2grade.Add(gsm.NewValue.SquadName, gsm.NewValue.GradeName);
                //班级归属到年级
                if (!string.IsNullOrEmpty(gsm.NewValue.GradeName))
                {
                    // A squad with no grade name is still mapped in squad2grade, but no
                    // grade-to-squad set is created for it.
                    if (grade2squad.ContainsKey(gsm.NewValue.GradeName))
                    {
                        grade2squad[gsm.NewValue.GradeName].Add(gsm.NewValue.SquadName);
                    }
                    else
                    {
                        grade2squad.Add(gsm.NewValue.GradeName, new HashSet20<string> { gsm.NewValue.SquadName });
                    }
                }
            }
        }
        //可用科目
        subjectmergenames = new TorsaRen.Extend.HashSet20<string>();
        foreach (var sm in GetSMlist())
        {
            if (sm.MergeResult == DataMergeResult.IsSame || sm.MergeResult == DataMergeResult.ToAdd || sm.MergeResult == DataMergeResult.ToUpdate)
            {
                subjectmergenames.Add(sm.NewValue.Name);
            }
        }
        //可用教师
        teachermergenames = new TorsaRen.Extend.HashSet20<string>();
        foreach (var tm in GetTeacherMerges())
        {
            if (tm.MergeResult == DataMergeResult.IsSame || tm.MergeResult == DataMergeResult.ToAdd || tm.MergeResult == DataMergeResult.ToUpdate)
            {
                teachermergenames.Add(tm.NewValue.Name);
            }
        }
        //可用课室
        classroommergenames = new TorsaRen.Extend.HashSet20<string>();
        foreach (var cm in GetClassroommerges())
        {
            if (cm.MergeResult == DataMergeResult.IsSame || cm.MergeResult == DataMergeResult.ToAdd || cm.MergeResult == DataMergeResult.ToUpdate)
            {
                classroommergenames.Add(cm.NewValue.Name);
            }
        }
        #endregion
    }

    /// <summary>
    /// Checks each imported grade-subject count and squad-subject resource against the lookups from
    /// preGradeSquadsubject, then matches it with bdm2's stored rows. Calling it before
    /// MergeBaseData would find those lookups unset.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void MergeLessonCounts(TheBaseDataMng bdm1, TheBaseDataMng bdm2)
    {
        SetGradesubjectActcountmerges(new List<EtpGradeSubjectActCountMerge>());
        SetSquadsubjectresourcemerges(new List<EtpSquadSubjectResourceMerge>());

        //年级学科课次数
        HashSet20<string> gsackeys = new HashSet20<string>();
        foreach (EtpGradeSubjectActCount gsac in bdm1.GetGradeSubjectActCountList())
        {
            EtpGradeSubjectActCountMerge gsacm = new EtpGradeSubjectActCountMerge { NewValue = gsac };
            GetGradesubjectActcountmerges().Add(gsacm);
            // A row missing a name or with a lesson count of zero or less is IsEmpty, which
            // InvalidNumber does not count. The failures further down are counted.
            if (string.IsNullOrEmpty(gsac.GradeName) || string.IsNullOrEmpty(gsac.SubjectName) || gsac.LessonActCount <= 0)
            {
                gsacm.MergeResult = DataMergeResult.IsEmpty;
                continue;
            }
            // Each double lesson takes two lessons, so twice the double count may not exceed the
            // total, and the total may not exceed 60. Example: total 5 with 3 doubles gives 6 > 5
            // and fails; with 2 doubles it gives 4 and passes; a total of 61 fails whatever the
            // double count.
            if (gsac.DblLessonActCount * 2 > gsac.LessonActCount || gsac.LessonActCount > 60)
            {
                gsacm.MergeResult = DataMergeResult.RelationIsFail;
                gsacm.Infomation = StringTable.StringTable.x18ZyIKtY(2902);
                continue;
            }
            // The grade must belong to at least one importable squad, and the subject must be an
            // importable subject. Otherwise the row is RelationIsFail with its own message.
            if (!grade2squad.ContainsKey(gsac.GradeName))
            {
                gsacm.MergeResult = DataMergeResult.RelationIsFail;
                gsacm.Infomation = StringTable.StringTable.x18ZyIKtY(11198);
                continue;
            }
            if (!subjectmergenames.Contains(gsac.SubjectName))
            {
                gsacm.MergeResult = DataMergeResult.RelationIsFail;
                gsacm.Infomation = StringTable.StringTable.x18ZyIKtY(11212);
                continue;
            }

            // The duplicate key joins the ToUniform forms of grade and subject, each called with
            // 40. The duplicate check runs only after the relation checks, so a repeated row with
            // a bad relation is reported as RelationIsFail, not IsDuplicate.
            string key = ExString.ToUniform(gsac.GradeName, 40) + ExString.ToUniform(gsac.SubjectName, 40);
            if (gsackeys.Contains(key))
            {
                gsacm.MergeResult = DataMergeResult.IsDuplicate;
                continue;
            }

            gsackeys.Add(key);
            int pos = bdm2.GetGradeSubjectActCountList().IndexOf(delegate(EtpGradeSubjectActCount localGsac)
            {
                if (localGsac != null && localGsac.GradeName == gsac.GradeName)
                {
                    return localGsac.SubjectName == gsac.SubjectName;
                }
                return false;
            });
            if (pos < 0)
            {
                gsacm.MergeResult = DataMergeResult.ToAdd;
                continue;
            }
            gsacm.CurrentValue = bdm2.GetGradeSubjectActCountList()[pos];
            // Matched stored counts are nulled out, so each pairs at most once and the rest fall
            // through to the ToDelete loop below.
            bdm2.GetGradeSubjectActCountList()[pos] = null;

            // Only the two counts are compared. Equal totals and equal double counts give IsSame;
            // any difference gives ToUpdate.
            if (gsac.LessonActCount == gsacm.CurrentValue.LessonActCount && gsac.DblLessonActCount == gsacm.CurrentValue.DblLessonActCount)
            {
                gsacm.MergeResult = DataMergeResult.IsSame;
            }
            else
            {
                gsacm.MergeResult = DataMergeResult.ToUpdate;
            }
        }

        foreach (EtpGradeSubjectActCount localGsac in bdm2.GetGradeSubjectActCountList())
        {
            // Stored counts that no imported row matched are kept as ToDelete, but only when both
            // names are present.
            if (localGsac != null && !string.IsNullOrEmpty(localGsac.GradeName) && !string.IsNullOrEmpty(localGsac.SubjectName))
            {
                EtpGradeSubjectActCountMerge gsacm = new EtpGradeSubjectActCountMerge { CurrentValue = localGsac, MergeResult = DataMergeResult.ToDelete };
                GetGradesubjectActcountmerges().Add(gsacm);
            }
        }

        //班级学科资源
        HashSet20<string> ssrkeys = new HashSet20<string>();
        foreach (EtpSquadSubjectResource ssr in bdm1.GetSquadSubjectResourceList())
        {
            EtpSquadSubjectResourceMerge ssrm = new EtpSquadSubjectResourceMerge { NewValue = ssr };
            GetSquadsubjectresourcemerges().Add(ssrm);
            if (string.IsNullOrEmpty(ssr.SquadName) || string.IsNullOrEmpty(ssr.SubjectName) || ssr.LessonActCount <= 0)
            {
                ssrm.MergeResult = DataMergeResult.IsEmpty;
                continue;
            }
            // A resource's squad must be an importable squad. Its grade is then taken from
            // squad2grade, not from the resource row itself.
            if (!squad2grade.ContainsKey(ssr.SquadName))
            {
                ssrm.MergeResult = DataMergeResult.RelationIsFail;
                ssrm.Infomation = StringTable.StringTable.x18ZyIKtY(11226);
                continue;
            }

            string gradename = squad2grade[ssr.SquadName];
            // Looks for a valid grade-subject entry for this squad's grade and subject. If the
            // squad has no grade name, no valid entry can match, because valid entries always have
            // a non-empty grade name.
            EtpGradeSubjectActCountMerge gradeGsacm = GetGradesubjectActcountmerges().FirstOrDefault(delegate(EtpGradeSubjectActCountMerge gsacm0)
            {
                if (gsacm0.MergeResult == DataMergeResult.IsSame || gsacm0.MergeResult == DataMergeResult.ToAdd || gsacm0.MergeResult == DataMergeResult.ToUpdate)
                {
                    if (gsacm0.NewValue.GradeName == gradename)
                    {
                        return gsacm0.NewValue.SubjectName == ssr.SubjectName;
                    }
                }
                return false;
            });
            if (gradeGsacm == null)
            {
                ssrm.MergeResult = DataMergeResult.RelationIsFail;
                ssrm.Infomation = StringTable.StringTable.x18ZyIKtY(11240);
                continue;
            }
            // A blank teacher or classroom is allowed. A non-blank one must name an importable
            // teacher or classroom.
            if (!string.IsNullOrEmpty(ssr.TeacherName) && !teachermergenames.Contains(ssr.TeacherName))
            {
                ssrm.MergeResult = DataMergeResult.RelationIsFail;
                ssrm.Infomation = StringTable.StringTable.x18ZyIKtY(11262);
                continue;
            }
            if (!string.IsNullOrEmpty(ssr.ClassroomName) && !classroommergenames.Contains(ssr.ClassroomName))
            {
                ssrm.MergeResult = DataMergeResult.RelationIsFail;
                ssrm.Infomation = StringTable.StringTable.x18ZyIKtY(11276);
                continue;
            }

            string key = ExString.ToUniform(ssr.SquadName, 40) + ExString.ToUniform(ssr.SubjectName, 40);
            if (ssrkeys.Contains(key))
            {
                ssrm.MergeResult = DataMergeResult.IsDuplicate;
                continue;
            }

            ssrkeys.Add(key);
            //课次数以年级学科为准
            if (ssr.GradeName != gradename || ssr.LessonActCount != gradeGsacm.NewValue.LessonActCount || ssr.DblLessonActCount != gradeGsacm.NewValue.DblLessonActCount)
            {
                ssr.GradeName = gradename;
                ssr.LessonActCount = gradeGsacm.NewValue.LessonActCount;
                ssr.DblLessonActCount = gradeGsacm.NewValue.DblLessonActCount;
                ssrm.Infomation = StringTable.StringTable.x18ZyIKtY(11294);
            }

            int pos = bdm2.GetSquadSubjectResourceList().IndexOf(delegate(EtpSquadSubjectResource localSsr)
            {
                // Unlike the other matching loops, local slots are not nulled here, so a stored
                // resource can be matched again, and unmatched stored resources are not added as
                // ToDelete.
                if (localSsr.SquadName == ssr.SquadName)
                {
                    return localSsr.SubjectName == ssr.SubjectName;
                }
                return false;
            });
            if (pos < 0)
            {
                ssrm.MergeResult = DataMergeResult.ToAdd;
                continue;
            }
            ssrm.CurrentValue = bdm2.GetSquadSubjectResourceList()[pos];

            // Only teacher and classroom decide between IsSame and ToUpdate. The counts were
            // already forced to the grade values above, so they are not compared.
            if ((ssr.TeacherName ?? "") == (ssrm.CurrentValue.TeacherName ?? "") && (ssr.ClassroomName ?? "") == (ssrm.CurrentValue.ClassroomName ?? ""))
            {
                ssrm.MergeResult = DataMergeResult.IsSame;
            }
            else
            {
                ssrm.MergeResult = DataMergeResult.ToUpdate;
            }
        }
    }

    /// <summary>
    /// Takes the imported data, loads the local data and runs both merge stages in order. It
    /// returns true regardless of the outcome; row-level problems stay in the entries' MergeResult
    /// and are counted by InvalidNumber.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public TorsaRen.Extend.KeyText<bool> RunImport(TheBaseDataMng mng0)
    {
        // init must come first, because the merge loops iterate mng0's lists without checking them
        // for null.
        init(mng0);
        TheBaseDataMng localdata = TheBaseDataMng.FromLocalData();
        MergeBaseData(mng0, localdata);
        MergeLessonCounts(mng0, localdata);
        return new TorsaRen.Extend.KeyText<bool>(true);
    }

    /// <summary>
    /// Replaces each of mng0's six lists with an empty list when it is null, so an import that
    /// lacks a section merges as having no rows of that kind.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void init(TheBaseDataMng mng0)
    {
        if (mng0.GetGradeSquadList() == null)
        {
            mng0.SetGradeSquadList(new List<EtpGradeSquad>());
        }
        if (mng0.GetSubjectList() == null)
        {
            mng0.SetSubjectList(new List<EtpSubject>());
        }
        if (mng0.GetTeacherList() == null)
        {
            mng0.SetTeacherList(new List<EtpTeacher>());
        }
        if (mng0.GetClassroomList() == null)
        {
            mng0.SetClassroomList(new List<EtpClassroom>());
        }
        if (mng0.GetGradeSubjectActCountList() == null)
        {
            mng0.SetGradeSubjectActCountList(new List<EtpGradeSubjectActCount>());
        }
        if (mng0.GetSquadSubjectResourceList() == null)
        {
            mng0.SetSquadSubjectResourceList(new List<EtpSquadSubjectResource>());
        }
    }


    /// <summary>
    /// Passed to ToHashSet in merge_SubjectArray; it returns false for both null and empty strings.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool NotNullStr(string str)
    {
        return !string.IsNullOrEmpty(str);
    }
    /// <summary>
    /// Passed to ToHashSet in merge_SubjectArray alongside NotNullStr; it returns its argument
    /// unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string str2str(string str)
    {
        return str;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal IList<EtpGradeMerge> GetGrademerges()
    {
        return this.grademerges;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void SetGrademerges(IList<EtpGradeMerge> value)
    {
        this.grademerges = value;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal IList<EtpGradeSquadMerge> GetGradesquadmerges()
    {
        return this.gradesquadmerges;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void SetGradesquadmerges(IList<EtpGradeSquadMerge> value)
    {
        this.gradesquadmerges = value;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal IList<EtpSubjectMerge> GetSMlist()
    {
        return this.subjectmergeList;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void SetSMlist(IList<EtpSubjectMerge> value)
    {
        this.subjectmergeList = value;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal IList<EtpTeacherMerge> GetTeacherMerges()
    {
        return this.teachermerges;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void SetTeacherMerges(IList<EtpTeacherMerge> value)
    {
        this.teachermerges = value;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal IList<EtpClassroomMerge> GetClassroommerges()
    {
        return this.classroommerges;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void SetClassroommerges(IList<EtpClassroomMerge> value)
    {
        this.classroommerges = value;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal IList<EtpGroupOfRuleMerge> GetGrouprulemerges()
    {
        return this.grouprulemerges;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void SetGrouprulemerges(IList<EtpGroupOfRuleMerge> value)
    {
        this.grouprulemerges = value;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal IList<EtpGradeSubjectActCountMerge> GetGradesubjectActcountmerges()
    {
        return this.gradesubjectActcountmerges;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void SetGradesubjectActcountmerges(IList<EtpGradeSubjectActCountMerge> value)
    {
        this.gradesubjectActcountmerges = value;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal IList<EtpSquadSubjectResourceMerge> GetSquadsubjectresourcemerges()
    {
        return this.squadsubjectresourcemerges;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void SetSquadsubjectresourcemerges(IList<EtpSquadSubjectResourceMerge> value)
    {
        this.squadsubjectresourcemerges = value;
    }

    //待合并校验验证
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal int InvalidNumber()
    {
        // Adds up, across all eight merge lists, the entries marked IsDuplicate, RelationIsFail or
        // NewValueIsFail. IsEmpty and ToDelete entries are not counted. Example: two repeated
        // squad names plus one resource naming an unknown teacher give 3.
        int invalidnum = 0;
        // A list is skipped while it is still null, so calling this before RunImport returns 0
        // instead of throwing.
        if (GetGrademerges() != null)
        {
            invalidnum += GetGrademerges().Count(delegate(EtpGradeMerge m)
            {
                return m.MergeResult == DataMergeResult.IsDuplicate || m.MergeResult == DataMergeResult.RelationIsFail || m.MergeResult == DataMergeResult.NewValueIsFail;//如果显示年级不存在，可能是班级名称填错了！
            });
        }

        if (GetGradesquadmerges() != null)
        {
            invalidnum += GetGradesquadmerges().Count(delegate(EtpGradeSquadMerge m)
            {
                return m.MergeResult == DataMergeResult.IsDuplicate || m.MergeResult == DataMergeResult.RelationIsFail || m.MergeResult == DataMergeResult.NewValueIsFail;
            });
        }
        if (GetSMlist() != null)
        {
            invalidnum += GetSMlist().Count(delegate(EtpSubjectMerge m)
            {
                return m.MergeResult == DataMergeResult.IsDuplicate || m.MergeResult == DataMergeResult.RelationIsFail || m.MergeResult == DataMergeResult.NewValueIsFail;
            });
        }
        if (GetTeacherMerges() != null)
        {
            invalidnum += GetTeacherMerges().Count(delegate(EtpTeacherMerge m)
            {
                return m.MergeResult == DataMergeResult.IsDuplicate || m.MergeResult == DataMergeResult.RelationIsFail || m.MergeResult == DataMergeResult.NewValueIsFail;
            });
        }
        if (GetClassroommerges() != null)
        {
            invalidnum += GetClassroommerges().Count(delegate(EtpClassroomMerge m)
            {
                return m.MergeResult == DataMergeResult.IsDuplicate || m.MergeResult == DataMergeResult.RelationIsFail || m.MergeResult == DataMergeResult.NewValueIsFail;
            });
        }

        if (GetGrouprulemerges() != null)
        {
            invalidnum += GetGrouprulemerges().Count(delegate(EtpGroupOfRuleMerge m)
            {
                return m.MergeResult == DataMergeResult.IsDuplicate || m.MergeResult == DataMergeResult.RelationIsFail || m.MergeResult == DataMergeResult.NewValueIsFail;
            });
        }
        // The lesson-count lists add their failures as well, including the relation failures set
        // in MergeLessonCounts.
        if (GetGradesubjectActcountmerges() != null)
        {
            invalidnum += GetGradesubjectActcountmerges().Count(delegate(EtpGradeSubjectActCountMerge m)
            {
                return m.MergeResult == DataMergeResult.IsDuplicate || m.MergeResult == DataMergeResult.RelationIsFail || m.MergeResult == DataMergeResult.NewValueIsFail;
            });
        }

        if (GetSquadsubjectresourcemerges() != null)
        {
            invalidnum += GetSquadsubjectresourcemerges().Count(delegate(EtpSquadSubjectResourceMerge m)
            {
                return m.MergeResult == DataMergeResult.IsDuplicate || m.MergeResult == DataMergeResult.RelationIsFail || m.MergeResult == DataMergeResult.NewValueIsFail;
            });
        }
        return invalidnum;
    }
}
