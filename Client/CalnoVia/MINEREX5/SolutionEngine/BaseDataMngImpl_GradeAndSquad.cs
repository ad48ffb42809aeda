/*
 * Keeps the client-side grade (阶段) and squad (班组) buffers held in Parent.ClientDataBuf in step
 * with the persistence layer. Each add, modify or delete first checks its argument against the
 * current solution and the buffers, then calls Parent.ThisModule.BizLogic.BaseData. Only when that
 * call succeeds does it update the buffered lists and set Parent.IsModified. Squads carry a copy
 * of their grade's name and sequence, which grade edits refresh and squad adds fill in. Removing
 * or moving the last squad of a grade also deletes that grade. Queries return clones, except
 * ListSquadBuf, which returns the live list.
 */
using System;
using System.Collections.Generic;
using TorsaRen.Extend;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX5.SolutionEngine
{
    /// <summary>
    /// 阶段和班组相关中心
    /// </summary>
    public class BaseDataMngImpl_GradeAndSquad
    {
        /// <summary>
        /// Set only by the constructor; every buffer, the current solution and the business-logic
        /// calls are reached through it.
        /// </summary>
        internal BaseDataMngImpl Parent { get; private set; }
        public BaseDataMngImpl_GradeAndSquad(BaseDataMngImpl parent)
        { 
            Parent = parent;
        }

        #region 阶段

        #region 增改删

        /// <summary>
        /// 添加阶段
        /// </summary>
        /// <param name="value">阶段信息</param>
        public KeyText<EnVCGrade> AddGrade(EnVCGrade value)
        {
            // A new grade must have AutoId 0 and belong to the solution currently loaded in
            // Parent.ThisModule; any other input is a caller error and throws rather than
            // returning a message.
            if (value == null || value.AutoId != 0 || value.SolutionId != Parent.ThisModule.Solution.AutoId) throw new Exception("参数错误。");

            // Validation failure is reported through the returned text with a null Key, so nothing
            // is sent to the business layer.
            var validation = EntityCommonFun.ValidateAndLoadSequence(Parent.ClientDataBuf.GradeList, value);
            if (!validation.Key)
                return new KeyText<EnVCGrade>(null, validation.Text);

            KeyText<EnVCGrade> added = Parent.ThisModule.BizLogic.BaseData.AddGrade(value);
            if (added.Key != null)
            {
                Parent.IsModified = true;
                // The instance returned by the business layer is the one stored in the buffer,
                // which is why the caller receives a clone below.
                Parent.ClientDataBuf.GradeList.Add(added.Key);
            }
            return new KeyText<EnVCGrade>(added.Key == null ? null : added.Key.Clone(), added.Text);
        }

        /// <summary>
        /// 删除阶段
        /// </summary>
        /// <param name="value">阶段信息</param>
        public KeyText<bool> DeleteGrade(EnVCGrade value)
        {
            if (value == null || value.AutoId == 0 || value.SolutionId != Parent.ThisModule.Solution.AutoId) throw new Exception("参数错误。");

            // Looks up the buffered instance by AutoId so the exact object held in GradeList can
            // be removed after a successful delete.
            var buf = Parent.ClientDataBuf.GradeList.First(x => x.AutoId == value.AutoId);
            if (buf == null) throw new Exception("数据未经初始化，无法获取班组数据。");

            var result = Parent.ThisModule.BizLogic.BaseData.DeleteGrade(value);
            if (result.Key)
            {
                // Squads of the deleted grade are dropped from the buffer too; iterating backwards
                // keeps RemoveAt from shifting unvisited items and skipping any.
                for (int i = Parent.ClientDataBuf.SquadList.Count - 1; i >= 0; i--)
                {
                    if (Parent.ClientDataBuf.SquadList[i].GradeId == value.AutoId)
                        Parent.ClientDataBuf.SquadList.RemoveAt(i);
                }
                Parent.IsModified = true;
                Parent.ClientDataBuf.GradeList.Remove(buf);
            }
            return result;
        }


        /// <summary>
        /// 修改阶段
        /// </summary>
        /// <param name="value">阶段信息</param>
        public KeyText<bool> ModifyGrade(EnVCGrade value)
        {
            if (value == null || value.AutoId == 0 || value.SolutionId != Parent.ThisModule.Solution.AutoId) throw new Exception("参数错误。");

            var buf = Parent.ClientDataBuf.GradeList.First(x => x.AutoId == value.AutoId);
            if (buf == null) throw new Exception("数据未经初始化，无法获取班组数据。");

            // The same ValidateAndLoadSequence check as for adding is run on an existing grade,
            // which skips the record's own AutoId when looking for duplicates.
            var validation = EntityCommonFun.ValidateAndLoadSequence(Parent.ClientDataBuf.GradeList, value);
            // On failure the validation result is returned as is, with Key false and its text.
            if (!validation.Key)
                return validation;

            var result = Parent.ThisModule.BizLogic.BaseData.ModifyGrade(value);
            if (result.Key)
            {
                // Squads store a copy of their grade's name and sequence, so a renamed or
                // reordered grade must be pushed into every squad whose GradeId matches.
                foreach(var x in Parent.ClientDataBuf.SquadList)
                {
                    if(x.GradeId==value.AutoId)
                    {
                        x.GradeName = value.Name;
                        x.GradeSequence = value.Sequence;
                    }
                }
                Parent.IsModified = true;
                // The edited values are copied into the buffered grade object rather than
                // replacing it, so references to that object held elsewhere see the change.
                value.CopyProperty(buf);
            }
            return result;
        }
        #endregion

        #region 查询
        /// <summary>
        /// 是否存在阶段(可根据阶段内码、阶段名称)
        /// </summary>
        /// <param name="value">阶段信息</param>
        public bool IsExistGrade(EnVCGrade value)
        {
            // The argument name is lowercased and trimmed, but buffered names are only lowercased.
            // The AutoId check excludes the record itself, so an edited grade is not counted as a
            // duplicate of its own name.
            string name = value.Name.SafeToLower().SafeTrim();
            return Parent.ClientDataBuf.GradeList.Any(x => x.Name.SafeToLower() == name && x.AutoId != value.AutoId);
        }

        /// <summary>
        /// 获取阶段
        /// </summary>
        /// <param name="autoId">阶段内码</param>
        /// <returns>如果不存在则为空</returns>
        public EnVCGrade GetGrade(long autoId)
        {
            // AutoId 0 is treated as "no grade" and returns null without searching.
            if (autoId == 0) return null;

            var value = Parent.ClientDataBuf.GradeList.FirstOrDefault(x => x.AutoId == autoId);
            return value == null ? null : value.Clone();
        }

        /// <summary>
        /// 获取阶段
        /// </summary>
        /// <param name="name">阶段名称</param>
        /// <returns>如果不存在则为空</returns>
        public EnVCGrade GetGrade(string name)
        {
            // Lookup is case-insensitive; a null, empty or blank name returns null.
            name = name.SafeTrim().SafeToLower();
            if (string.IsNullOrEmpty(name)) return null;

            var value = Parent.ClientDataBuf.GradeList.FirstOrDefault(x => x.Name.SafeToLower() == name);
            return value == null ? null : value.Clone();
        }

        /// <summary>
        /// 根据阶段名称或简称获取符合条件的信息(支持模糊查询)
        /// </summary>
        /// <param name="nameOrPy">阶段名称或简称</param>
        public IList<EnVCGrade> QueryGrade(string nameOrPy)
        {
            nameOrPy = nameOrPy.SafeTrim().SafeToLower();
            var reBuf = new List<EnVCGrade>();
            foreach (var item in Parent.ClientDataBuf.GradeList.Where(x =>
                {
                    // A null or empty filter lets every grade through. Otherwise a grade matches
                    // if its lowercased name contains the filter, or failing that if HzPyConvert,
                    // when present, reports a match. Here the third argument is 1; QuerySquad
                    // passes the filter length instead.
                    if (!string.IsNullOrEmpty(nameOrPy))
                    {
                        if (x.Name == null || !x.Name.SafeToLower().Contains(nameOrPy))
                        {
                            if (x.Name != null && VCClientAppCommon.HzPyConvert != null && VCClientAppCommon.HzPyConvert.IsKnowTheHz(x.Name, nameOrPy, 1))
                                return true;
                            return false;
                        }
                    }
                    return true;
                }))
            {
                reBuf.Add(item.Clone());
            }
            // Results are clones ordered by Sequence, so callers can change them without touching
            // the buffer.
            return reBuf.OrderBy(x => x.Sequence).ToList();
        }

        /// <summary>
        /// 获取阶段列表
        /// </summary>
        public IList<EnVCGrade> ListGrade()
        {
            // A null filter matches every grade, so this returns every grade as a clone, ordered
            // by Sequence.
            return QueryGrade(null);
        }
        #endregion
        #endregion

        #region 班组

        #region 增删改

        /// <summary>
        /// 添加班组
        /// </summary>
        /// <param name="value">班组信息</param>
        public KeyText<EnVCSquad> AddSquad(EnVCSquad value)
        {
            if (value == null || value.AutoId != 0 || value.SolutionId != Parent.ThisModule.Solution.AutoId) throw new Exception("参数错误。");

            // GradeId 0 means the squad has no grade. Any other value must name a grade already in
            // the buffer, or the call throws.
            if(value.GradeId!=0)
            {
                var buf = Parent.ClientDataBuf.GradeList.FirstOrDefault(x => x.AutoId == value.GradeId);
                if (buf == null) throw new Exception("数据未经初始化，无法获取阶段数据。");

            }

            var validation = EntityCommonFun.ValidateAndLoadSequence(Parent.ClientDataBuf.SquadList, value);
            if (!validation.Key)
                return new KeyText<EnVCSquad>(null, validation.Text);

            KeyText<EnVCSquad> added = Parent.ThisModule.BizLogic.BaseData.AddSquad(value);
            if (added.Key != null)
            {
                // The squad returned by the business layer gets the grade's name and sequence
                // filled in from the buffer before it is stored.
                if (added.Key.GradeId > 0)
                {
                    var grade = Parent.ClientDataBuf.GradeList.FirstOrDefault(x => x.AutoId == added.Key.GradeId);
                    added.Key.GradeName = grade.Name;
                    added.Key.GradeSequence = grade.Sequence;
                }
                Parent.IsModified = true;
                Parent.ClientDataBuf.SquadList.Add(added.Key);
            }
            return new KeyText<EnVCSquad>(added.Key == null ? null : added.Key.Clone(), added.Text);
        }

        /// <summary>
        /// 批量添加班组
        /// </summary>
        /// <param name="values">班组信息</param>
        /// <returns>Key-是否成功；Value-提示信息；</returns>
        public KeyText<bool> AddSquadList(IList<EnVCSquad> values)
        {
            if (values == null) throw new Exception("参数错误。");
            // Every item is checked before any is sent, so one bad item throws and nothing from
            // the batch is added.
            foreach (var item in values)
            {
                if (item == null || item.AutoId != 0 || item.SolutionId != Parent.ThisModule.Solution.AutoId) throw new Exception("参数错误。");

                if (item.GradeId != 0)
                {
                    var buf = Parent.ClientDataBuf.GradeList.FirstOrDefault(x => x.AutoId == item.GradeId);
                    if (buf == null) throw new Exception("数据未经初始化，无法获取阶段数据。");
                }
            }

            // The whole batch is validated together against the buffered squads. One failure stops
            // the batch and its result is returned unchanged.
            var validation = EntityCommonFun.ValidateAndLoadSequences(Parent.ClientDataBuf.SquadList, values);
            if (!validation.Key)
                return validation;

            List<KeyText<EnVCSquad>> reBuf = new List<KeyText<EnVCSquad>>();

            foreach (var item in values)
            {
                reBuf.Add(Parent.ThisModule.BizLogic.BaseData.AddSquad(item));
            }

            // When the result count differs from the input count, the whole client buffer is
            // reloaded and the call reports failure.
            if (reBuf.Count != values.Count)
            {
                this.Parent.ReLoadClientDataBuf();
                Parent.IsModified = true;
                return new KeyText<bool>(false, "部分班组添加失败。");
            }
            else
            {
                // Only results with a non-null squad and a positive AutoId are buffered and
                // counted. The return is still true when some items fail; for example, 5 items
                // with 3 successes return true with "待添加个数：5；成功添加个数：3".
                int sucCount = 0;
                foreach (var item in reBuf)
                {
                    if (item.Key != null && item.Key.AutoId > 0)
                    {
                        if (item.Key.GradeId > 0)
                        {
                            var grade = Parent.ClientDataBuf.GradeList.FirstOrDefault(x => x.AutoId == item.Key.GradeId);
                            item.Key.GradeName = grade.Name;
                            item.Key.GradeSequence = grade.Sequence;
                        }
                        Parent.IsModified = true;
                        Parent.ClientDataBuf.SquadList.Add(item.Key);
                        sucCount++;
                    }
                }

                return new KeyText<bool>(true, "待添加个数：" + values.Count + "；成功添加个数：" + sucCount);
            }
        }

        /// <summary>
        /// 删除班组
        /// </summary>
        /// <param name="value">班组信息</param>
        public KeyText<bool> DeleteSquad(EnVCSquad value)
        {
            if (value == null || value.AutoId == 0 || value.SolutionId != Parent.ThisModule.Solution.AutoId) throw new Exception("参数错误。");

            // The buffered instance is fetched so that exact object can be removed from SquadList
            // on success.
            var buf = Parent.ClientDataBuf.SquadList.First(x => x.AutoId == value.AutoId);
            if (buf == null) throw new Exception("数据未经初始化，无法获取班组数据。");

            var result = Parent.ThisModule.BizLogic.BaseData.DeleteSquad(value);
            if (result.Key)
            {
                Parent.IsModified = true;
                Parent.ClientDataBuf.SquadList.Remove(buf);

                // After removal, the code counts the buffered squads still in the deleted squad's
                // grade. For example, if grade 7 holds squads 11 and 12, deleting 11 leaves a
                // count of 1 and keeps grade 7.
                var cnt = TelriRio2.Count(Parent.ClientDataBuf.SquadList, item => item.GradeId == value.GradeId);
                // Deleting squad 12 as well leaves a count of 0, so grade 7 is deleted too. The
                // returned result then comes from the grade deletion, not the squad deletion.
                if (cnt == 0)
                {
                    var grade = TelriRio2.FirstOrDefault(Parent.ClientDataBuf.GradeList, item => item.AutoId == value.GradeId);
                    if (grade != null)
                    {
                        result = Parent.ThisModule.BizLogic.BaseData.DeleteGrade(grade);
                        if (result.Key)
                        {
                            Parent.IsModified = true;
                            Parent.ClientDataBuf.GradeList.Remove(grade);
                        }
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// 修改班组
        /// </summary>
        /// <param name="value">班组信息</param>
        public KeyText<bool> ModifySquad(EnVCSquad value)
        {
            if (value == null || value.AutoId == 0 || value.SolutionId != Parent.ThisModule.Solution.AutoId) throw new Exception("参数错误。");
            if (value.GradeId != 0)
            {
                var buf = Parent.ClientDataBuf.GradeList.FirstOrDefault(x => x.AutoId == value.GradeId);
                if (buf == null) throw new Exception("数据未经初始化，无法获取阶段数据。");
            }

            var buf2 = Parent.ClientDataBuf.SquadList.First(x => x.AutoId == value.AutoId);
            if (buf2 == null) throw new Exception("数据未经初始化，无法获取班组数据。");

            var status = EntityCommonFun.ValidateAndLoadSequence(Parent.ClientDataBuf.SquadList, value);
            if (!status.Key)
                return new KeyText<bool>(false, status.Text);

            // Reads the squad's grade from the buffer before the business call and before
            // CopyProperty overwrites the buffered record, which is the only moment the previous
            // GradeId is still available.
            var oldsquadid=Parent.ThisModule.BaseDataMng.GradeAndSquadMng.GetSquad(value.AutoId).GradeId;

            var result = Parent.ThisModule.BizLogic.BaseData.ModifySquad(value);
            if (result.Key)
            {
                // The grade fields on the squad are recomputed: copied from the buffered grade
                // when GradeId is positive, otherwise cleared so no stale grade name remains.
                if (value.GradeId > 0)
                {
                    var grade = Parent.ClientDataBuf.GradeList.FirstOrDefault(x => x.AutoId == value.GradeId);
                    value.GradeName = grade.Name;
                    value.GradeSequence = grade.Sequence;
                }
                else
                {
                    value.GradeName = null;
                    value.GradeSequence = null;
                }
                Parent.IsModified = true;
                value.CopyProperty(buf2);


                // The buffered squad now carries the new GradeId, so this counts squads left in
                // the old grade. For example, moving the only squad of grade 3 to grade 5 gives 0
                // here, and grade 3 is deleted.
                var cnt = TelriRio2.Count(Parent.ClientDataBuf.SquadList, item => item.GradeId == oldsquadid);
                if (cnt == 0)
                {
                    var grade = TelriRio2.FirstOrDefault(Parent.ClientDataBuf.GradeList, item => item.AutoId == oldsquadid);
                    if (grade != null)
                    {
                        // The result of this grade deletion goes into status and is not returned;
                        // the caller gets only the squad modification result.
                        status = Parent.ThisModule.BizLogic.BaseData.DeleteGrade(grade);
                        if (status.Key)
                        {
                            Parent.IsModified = true;
                            Parent.ClientDataBuf.GradeList.Remove(grade);
                        }
                    }
                }
            }
            return result;
        }
        #endregion

        #region 查询
        /// <summary>
        /// 是否存在班组(可根据班组内码、班组名称)
        /// </summary>
        /// <param name="value">班组信息</param>
        public bool IsExistSquad(EnVCSquad value)
        {
            // Duplicate check works the same way as IsExistGrade: case-insensitive, the argument
            // trimmed, and the squad's own AutoId excluded.
            string name = value.Name.SafeToLower().SafeTrim();
            return Parent.ClientDataBuf.SquadList.Any(x => (x.Name.SafeToLower() == name) && x.AutoId != value.AutoId);
        }

        /// <summary>
        /// 获取班组
        /// </summary>
        /// <param name="autoId">班组内码</param>
        /// <returns>如果不存在则为空</returns>
        public EnVCSquad GetSquad(long autoId)
        {
            if (autoId == 0) return null;

            var value = Parent.ClientDataBuf.SquadList.FirstOrDefault(x => x.AutoId == autoId);
            return value == null ? null : value.Clone();
        }

        /// <summary>
        /// 获取班组
        /// </summary>
        /// <param name="name">班组名称</param>
        /// <returns>如果不存在则为空</returns>
        public EnVCSquad GetSquad(string name)
        {
            name = name.SafeTrim().SafeToLower();
            if (string.IsNullOrEmpty(name)) return null;

            var value = Parent.ClientDataBuf.SquadList.FirstOrDefault(x => x.Name.SafeToLower() == name);
            if (value == null)
            {
                // When no full name matches, a squad whose non-empty short name matches
                // case-insensitively is used instead.
                value = Parent.ClientDataBuf.SquadList.FirstOrDefault(x => !string.IsNullOrEmpty(x.ShortName) && x.ShortName.SafeToLower() == name);
            }
            return value == null ? null : value.Clone();
        }

        /// <summary>
        /// 根据班组名称或简称获取符合条件的信息(支持模糊查询)
        /// </summary>
        /// <param name="nameOrPy">班组名称或简称</param>
        public IList<EnVCSquad> QuerySquad(string nameOrPy)
        {
            nameOrPy = nameOrPy.SafeTrim().SafeToLower();
            var reBuf = new List<EnVCSquad>();
            foreach (var item in Parent.ClientDataBuf.SquadList.Where(x =>
                {
                    // A squad matches on a substring of its lowercased name, then of its short
                    // name. Failing both, HzPyConvert is asked, when present, with the filter
                    // length as the third argument. An empty filter matches all squads.
                    if (!string.IsNullOrEmpty(nameOrPy))
                    {
                        if (x.Name == null || !x.Name.SafeToLower().Contains(nameOrPy))
                        {
                            if (x.ShortName == null || !x.ShortName.SafeToLower().Contains(nameOrPy))
                            {
                                if (x.Name != null && VCClientAppCommon.HzPyConvert != null && VCClientAppCommon.HzPyConvert.IsKnowTheHz(x.Name, nameOrPy, nameOrPy.Length))
                                    return true;
                                return false;
                            }
                        }
                    }
                    return true;
                }))
            {
                reBuf.Add(item.Clone());
            }
            return reBuf.OrderBy(x => x.Sequence).ToList();
        }

        /// <summary>
        /// 获取班组列表
        /// </summary>
        public IList<EnVCSquad> ListSquad()
        {
            // Returns clones of every buffered squad ordered by Sequence, so edits to the result
            // do not reach the buffer.
            var reBuf = new List<EnVCSquad>();
            foreach (var item in Parent.ClientDataBuf.SquadList)
            {
                reBuf.Add(item.Clone());
            }
            return reBuf.OrderBy(x => x.Sequence).ToList();
        }

        /// <summary>
        /// 获取班组列表的引用
        /// </summary>
        public IList<EnVCSquad> ListSquadBuf()
        {
            // Returns the live buffered list itself. Changes made through it alter the buffer
            // directly without going through the business layer or setting IsModified.
            return Parent.ClientDataBuf.SquadList;
        }

        /// <summary>
        /// 根据阶段获取班组
        /// </summary>
        /// <param name="gradeId">阶段内码</param>
        public IList<EnVCSquad> ListSquad(long gradeId)
        {
            var reBuf = new List<EnVCSquad>();
            foreach (var item in Parent.ClientDataBuf.SquadList)
            {
                // Exact GradeId match, so passing 0 returns the squads that have no grade.
                if(item.GradeId == gradeId)
                    reBuf.Add(item.Clone());
            }
            return reBuf.OrderBy(x => x.Sequence).ToList();
        }
        #endregion
        #endregion
    }
}
