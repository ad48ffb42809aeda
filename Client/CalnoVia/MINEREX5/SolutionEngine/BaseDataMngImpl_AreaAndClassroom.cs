/*
 * Keeps the client-side cache of areas and classrooms for the current solution in step with the
 * backend business-logic layer. Each write method follows the same order: check the argument
 * (solution id, and AutoId zero for adds or non-zero for edits), validate against the cached list
 * with EntityCommonFun, call Parent.ThisModule.BizLogic.BaseData, and only on success update
 * Parent.ClientDataBuf and set Parent.IsModified. Classrooms hold a copy of their area's name and
 * sequence, so changing or deleting an area also rewrites or removes cached classrooms. Read
 * methods return Clone() results sorted by Sequence; ListClassroomBuf is the one method that
 * returns the live cached list.
 */
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using System;
using System.Collections.Generic;

namespace CalnoVia.MINEREX5.SolutionEngine
{
    public class BaseDataMngImpl_AreaAndClassroom
    {
        /// <summary>
        /// All state lives on the parent: the solution id, the backend entry point, the
        /// ClientDataBuf lists, the IsModified flag and ReLoadClientDataBuf.
        /// </summary>
        public BaseDataMngImpl_AreaAndClassroom(BaseDataMngImpl parent)
        {
            Parent = parent;
        }

        internal BaseDataMngImpl Parent { get; private set; }

        #region 地区

        /// <summary>
        /// 添加地区信息
        /// </summary>
        /// <param name="value"></param>
        /// <returns>返回值key为entity,text为错误信息</returns>
        public KeyText<EnVCArea> AddArea(EnVCArea value)
        {
            //判断
            if (value == null || value.AutoId != 0 || value.SolutionId != Parent.ThisModule.Solution.AutoId)
                throw new Exception(CommonStr.ArgumentException);
            // Runs against the cached AreaList before any backend call, so a failed check returns
            // its message with a null entity and leaves the backend and cache untouched.
            var checkResult = EntityCommonFun.ValidateAndLoadSequence(Parent.ClientDataBuf.AreaList, value);
            if (!checkResult.Key)
                return new KeyText<EnVCArea>(null, checkResult.Text);

            // The backend returns the stored entity in Key, or null in Key with the reason in
            // Text.
            var result = Parent.ThisModule.BizLogic.BaseData.AddArea(value);
            //处理结果
            if (result.Key != null) //成功
            {
                Parent.IsModified = true;
                // The returned entity itself goes into the cache, so it carries the values the
                // backend assigned, such as AutoId.
                Parent.ClientDataBuf.AreaList.Add(result.Key);
            }

            // The caller receives a Clone of the cached entry rather than the instance now held in
            // AreaList.
            return new KeyText<EnVCArea>(result.Key == null ? null : result.Key.Clone(), result.Text);
        }

        /// <summary>
        /// 删除地区信息
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public KeyText<bool> DeleteArea(EnVCArea value)
        {
            // A non-zero AutoId marks an entity that has already been saved; an AutoId of 0 is
            // only accepted by the Add methods.
            if (value == null || value.AutoId == 0 || value.SolutionId != Parent.ThisModule.Solution.AutoId)
                throw new Exception(CommonStr.ArgumentException);

            var sysValue = Parent.ClientDataBuf.AreaList.First(item => item.AutoId == value.AutoId);
            if (sysValue == null)
                throw new Exception(CommonStr.AutoIDNotExist);

            var result = Parent.ThisModule.BizLogic.BaseData.DeleteArea(value);
            // Cached classrooms are removed only after the backend confirms the delete. The loop
            // runs from the end so that RemoveAt never shifts an entry that has not been visited
            // yet: with [A, A, B] for area A, index 2 is kept, then index 1 and index 0 are
            // removed in turn.
            if (result.Key) //成功
            {
                //删除此地区下所有班级
                for (int i = Parent.ClientDataBuf.ClassroomList.Count - 1; i >= 0; i--)
                {
                    if (Parent.ClientDataBuf.ClassroomList[i].AreaId == value.AutoId)
                        Parent.ClientDataBuf.ClassroomList.RemoveAt(i);
                }

                Parent.IsModified = true;
                Parent.ClientDataBuf.AreaList.Remove(sysValue);
            }
            return result;
        }

        /// <summary>
        /// 修改地区信息
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public KeyText<bool> ModifyArea(EnVCArea value)
        {
            if (value == null || value.AutoId == 0 || value.SolutionId != Parent.ThisModule.Solution.AutoId)
                throw new Exception(CommonStr.ArgumentException);
            var sysValue = Parent.ClientDataBuf.AreaList.First(item => item.AutoId == value.AutoId);
            if (sysValue == null)
                throw new Exception(CommonStr.AutoIDNotExist);

            // Validation runs after the entry is known to exist in the cache and before the
            // backend is asked to change anything.
            var checkResult = EntityCommonFun.ValidateAndLoadSequence(Parent.ClientDataBuf.AreaList, value);
            if (!checkResult.Key)
                return checkResult;

            var result = Parent.ThisModule.BizLogic.BaseData.ModifyArea(value);
            if (result.Key) //成功
            {
                //更新班级缓存中的地区名和地区排序值
                foreach (var classroom in Parent.ClientDataBuf.ClassroomList)
                {
                    // Every classroom in this area stores the area's name and sequence, so these
                    // copies are refreshed here; without this, classroom lists would show the old
                    // area name or ordering.
                    if (classroom.AreaId == value.AutoId)
                    {
                        classroom.AreaName = value.Name;
                        classroom.AreaSequence = value.Sequence;
                    }
                }

                // CopyProperty then writes the caller's values into the cached instance in place,
                // so other references to that entry see the change.
                Parent.IsModified = true;
                //更新缓存
                value.CopyProperty(sysValue);
            }
            return result;
        }

        /// <summary>
        /// 判断是否已经存在相同的地区
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool IsExistArea(EnVCArea value)
        {
            // The input name is lowered and trimmed, but cached names are only lowered. The entry
            // with the same AutoId is skipped, so an edited area does not count as its own
            // duplicate: for "North " with id 4, a cached "north" with id 4 gives false and one
            // with id 7 gives true.
            var name = value.Name.SafeToLower().SafeTrim();
            return Parent.ClientDataBuf.AreaList.Any(item => item.Name.SafeToLower() == name && item.AutoId != value.AutoId);
        }

        /// <summary>
        /// 通过地区AutoId获取地区信息
        /// </summary>
        /// <param name="autoId"></param>
        /// <returns>为空时，返空</returns>
        public EnVCArea GetArea(long autoId)
        {
            // An AutoId of 0 belongs to an unsaved entity, so the search is skipped.
            if (autoId == 0)
                return null;
            var sysValue = Parent.ClientDataBuf.AreaList.FirstOrDefault(item => item.AutoId == autoId);
            return sysValue == null ? null : sysValue.Clone();
        }

        /// <summary>
        /// 根据地区名称获取地区信息
        /// </summary>
        /// <param name="name">地区名称</param>
        /// <returns></returns>
        public EnVCArea GetArea(string name)
        {
            // A name that is empty after trimming returns null instead of matching a cached entry.
            name = name.SafeToLower().SafeTrim();
            if (string.IsNullOrEmpty(name))
                return null;
            var sysValue = Parent.ClientDataBuf.AreaList.FirstOrDefault(item => item.Name.SafeToLower() == name);
            return sysValue == null ? null : sysValue.Clone();
        }

        /// <summary>
        /// 获取地区列表
        /// </summary>
        /// <returns></returns>
        public IList<EnVCArea> ListArea()
        {
            var copyList = new List<EnVCArea>();
            foreach (var item in Parent.ClientDataBuf.AreaList)
            {
                copyList.Add(item.Clone());
            }
            // Clones are collected first and then sorted by Sequence, so the order of AreaList
            // itself is left unchanged.
            return copyList.OrderBy(item => item.Sequence).ToList();
        }
        #endregion

        #region 班级

        /// <summary>
        /// 添加班级信息
        /// </summary>
        /// <param name="value"></param>
        /// <returns>返回值key为entity,text为错误信息</returns>
        public KeyText<EnVCClassroom> AddClassroom(EnVCClassroom value)
        {
            //判断
            if (value == null || value.AutoId != 0 || value.SolutionId != Parent.ThisModule.Solution.AutoId)
                throw new Exception(CommonStr.ArgumentException);
            // An AreaId of 0 means the classroom belongs to no area; any other value must name an
            // area already in the cache, or an exception is thrown.
            if (value.AreaId != 0)
            {
                var area = Parent.ClientDataBuf.AreaList.FirstOrDefault(item => item.AutoId == value.AreaId);
                if (area == null)
                    throw new Exception(CommonStr.AreaNotExist);
            }
            // If this check fails, the message is returned with a null classroom and nothing is
            // sent to the backend.
            var checkResult = EntityCommonFun.ValidateAndLoadSequence(Parent.ClientDataBuf.ClassroomList, value);
            if (!checkResult.Key)
                return new KeyText<EnVCClassroom>(null, checkResult.Text);

            var result = Parent.ThisModule.BizLogic.BaseData.AddClassroom(value);
            //处理结果
            if (result.Key != null) //成功
            {
                // The backend result is given the area's name and sequence from the cache before
                // it is stored, matching what ModifyArea keeps up to date.
                if (result.Key.AreaId > 0)
                {
                    var area = Parent.ClientDataBuf.AreaList.FirstOrDefault(item => item.AutoId == result.Key.AreaId);
                    result.Key.AreaName = area.Name;
                    result.Key.AreaSequence = area.Sequence;
                }
                Parent.IsModified = true;
                Parent.ClientDataBuf.ClassroomList.Add(result.Key);
            }

            return new KeyText<EnVCClassroom>(result.Key == null ? null : result.Key.Clone(), result.Text);
        }

        /// <summary>
        /// 添加班级列表信息
        /// </summary>
        /// <param name="values"></param>
        /// <returns>是否操作成功。地区必须存在，不可重名</returns>
        public KeyText<bool> AddClassroomList(IList<EnVCClassroom> values)
        {
            //判断
            if (values == null)
                throw new Exception(CommonStr.ArgumentException);
            // Every entry is checked before any backend call, so one bad entry throws and nothing
            // from the list is saved.
            foreach (var value in values)
            {
                if (value == null || value.AutoId != 0 || value.SolutionId != Parent.ThisModule.Solution.AutoId)
                    throw new Exception(CommonStr.ArgumentException);
                if (value.AreaId != 0)
                {
                    var area = Parent.ClientDataBuf.AreaList.FirstOrDefault(item => item.AutoId == value.AreaId);
                    if (area == null)
                        throw new Exception(CommonStr.AreaNotExist);
                }
            }
            // The whole batch is validated in one call against the cached list, and a failure is
            // returned as is.
            var checkResult = EntityCommonFun.ValidateAndLoadSequences(Parent.ClientDataBuf.ClassroomList, values);
            if (!checkResult.Key)
                return checkResult;

            var resultList = new List<KeyText<EnVCClassroom>>();
            foreach (var value in values)
            {
                // Each classroom is sent to the backend on its own, so some entries can succeed
                // while others fail.
                resultList.Add(Parent.ThisModule.BizLogic.BaseData.AddClassroom(value));
            }
            // If the number of results does not match the number of inputs, the whole buffer is
            // reloaded from the source and marked modified, and false is returned with a restart
            // message.
            if (resultList.Count != values.Count)
            {
                Parent.ReLoadClientDataBuf();
                Parent.IsModified = true;
                return new KeyText<bool>(false, CommonStr.UnknowExceptionWithPleaseRestart);
            }
            else
            {
                int opResultCount = 0;
                foreach (var result in resultList)
                {
                    // A result counts as saved only when it has an entity with a positive AutoId,
                    // and only those results enter the cache.
                    if (result.Key != null && result.Key.AutoId > 0)//成功
                    {
                        if (result.Key.AreaId > 0)
                        {
                            var area = Parent.ClientDataBuf.AreaList.FirstOrDefault(item => item.AutoId == result.Key.AreaId);
                            result.Key.AreaName = area.Name;
                            result.Key.AreaSequence = area.Sequence;
                        }
                        Parent.IsModified = true;
                        Parent.ClientDataBuf.ClassroomList.Add(result.Key);
                        opResultCount++;
                    }
                }
                // Returns true even when some entries failed. The text carries the submitted and
                // saved counts: for 5 submitted and 3 saved, ListOpSuccess is formatted with 5 and
                // 3.
                return new KeyText<bool>(true, string.Format(CommonStr.ListOpSuccess, values.Count, opResultCount));
            }
        }

        /// <summary>
        /// 删除班级信息
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public KeyText<bool> DeleteClassroom(EnVCClassroom value)
        {
            if (value == null || value.AutoId == 0 || value.SolutionId != Parent.ThisModule.Solution.AutoId)
                throw new Exception(CommonStr.ArgumentException);

            var sysValue = Parent.ClientDataBuf.ClassroomList.First(item => item.AutoId == value.AutoId);
            if (sysValue == null)
                throw new Exception(CommonStr.AutoIDNotExist);

            // The cached entry is removed only when the backend reports success. Removing a
            // classroom does not affect any area.
            var result = Parent.ThisModule.BizLogic.BaseData.DeleteClassroom(value);
            if (result.Key) //成功
            {
                Parent.IsModified = true;
                Parent.ClientDataBuf.ClassroomList.Remove(sysValue);
            }
            return result;
        }

        /// <summary>
        /// 修改班级信息
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public KeyText<bool> ModifyClassroom(EnVCClassroom value)
        {
            if (value == null || value.AutoId == 0 || value.SolutionId != Parent.ThisModule.Solution.AutoId)
                throw new Exception(CommonStr.ArgumentException);
            var sysValue = Parent.ClientDataBuf.ClassroomList.First(item => item.AutoId == value.AutoId);
            if (sysValue == null)
                throw new Exception(CommonStr.AutoIDNotExist);
            // The target area is checked against the cache before validation, so moving a
            // classroom to an unknown area throws before the backend is called.
            if (value.AreaId != 0)
            {
                var area = Parent.ClientDataBuf.AreaList.FirstOrDefault(item => item.AutoId == value.AreaId);
                if (area == null)
                    throw new Exception(CommonStr.AreaNotExist);
            }

            var checkResult = EntityCommonFun.ValidateAndLoadSequence(Parent.ClientDataBuf.ClassroomList, value);
            if (!checkResult.Key)
                return checkResult;

            var result = Parent.ThisModule.BizLogic.BaseData.ModifyClassroom(value);
            if (result.Key) //成功
            {
                // The area copy is taken from the cache after the backend accepts the change, so
                // the cached classroom shows its new area.
                if (value.AreaId != 0)
                {
                    var area = Parent.ClientDataBuf.AreaList.FirstOrDefault(item => item.AutoId == value.AreaId);
                    value.AreaName = area.Name;
                    value.AreaSequence = area.Sequence;
                }
                else
                {
                    // A classroom moved out of every area has its area name and sequence cleared,
                    // so the old area's label is not copied into the cache.
                    value.AreaName = null;
                    value.AreaSequence = null;
                }
                Parent.IsModified = true;
                //更新缓存
                value.CopyProperty(sysValue);
            }
            return result;
        }

        /// <summary>
        /// 判断是否已经存在相同的班级
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool IsExistClassroom(EnVCClassroom value)
        {
            // Uses the same comparison as IsExistArea: the input is lowered and trimmed, cached
            // names are only lowered, and the entry with the same AutoId is excluded.
            var name = value.Name.SafeToLower().SafeTrim();
            return Parent.ClientDataBuf.ClassroomList.Any(item => item.Name.SafeToLower() == name && item.AutoId != value.AutoId);
        }

        /// <summary>
        /// 通过班级AutoId获取班级信息
        /// </summary>
        /// <param name="autoId"></param>
        /// <returns>为空时，返空</returns>
        public EnVCClassroom GetClassroom(long autoId)
        {
            if (autoId == 0)
                return null;
            var sysValue = Parent.ClientDataBuf.ClassroomList.FirstOrDefault(item => item.AutoId == autoId);
            return sysValue == null ? null : sysValue.Clone();
        }

        /// <summary>
        /// 根据班级名称获取班级信息
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public EnVCClassroom GetClassroom(string name)
        {
            // A blank or whitespace-only name returns null instead of searching.
            name = name.SafeToLower().SafeTrim();
            if (string.IsNullOrEmpty(name))
                return null;
            var sysValue = Parent.ClientDataBuf.ClassroomList.FirstOrDefault(item => item.Name.SafeToLower() == name);
            return sysValue == null ? null : sysValue.Clone();
        }


        /// <summary>
        /// 根据班级名称或简拼查询班级信息
        /// </summary>
        /// <param name="nameOrPy"></param>
        /// <returns></returns>
        public IList<EnVCClassroom> QueryClassroom(string nameOrPy)
        {
            // The query is lowered and trimmed once; an empty query matches every cached
            // classroom.
            nameOrPy = nameOrPy.SafeToLower().SafeTrim();
            var copyList = new List<EnVCClassroom>();
            var sysSQueue = Parent.ClientDataBuf.ClassroomList.Where(classroom =>
            {
                if (!string.IsNullOrEmpty(nameOrPy))
                {
                    if (classroom.Name != null)
                    {
                        // A plain substring test on the lowered name comes first: the query " AB "
                        // becomes "ab" and matches "Lab 1".
                        if (classroom.Name.SafeToLower().Contains(nameOrPy))
                            return true;
                        // The HzPyConvert check is tried only when the substring test fails and a
                        // converter is set; classrooms with a null name never match a non-empty
                        // query.
                        if (VCClientAppCommon.HzPyConvert != null)
                        {
                            return VCClientAppCommon.HzPyConvert.IsKnowTheHz(classroom.Name, nameOrPy, 1);//若key在姓名中则返回true
                        }
                    }
                    return false;
                }
                return true;
            });
            foreach (var item in sysSQueue)
            {
                copyList.Add(item.Clone());
            }
            // Matches are cloned and sorted by Sequence, the same as ListClassroom.
            return copyList.OrderBy(item => item.Sequence).ToList();
        }

        /// <summary>
        /// 获取班级列表
        /// </summary>
        /// <returns></returns>
        public IList<EnVCClassroom> ListClassroom()
        {
            var copyList = new List<EnVCClassroom>();
            foreach (var item in Parent.ClientDataBuf.ClassroomList)
            {
                copyList.Add(item.Clone());
            }
            // Returns every cached classroom as a clone, sorted by Sequence.
            return copyList.OrderBy(item => item.Sequence).ToList();
        }

        /// <summary>
        /// 获取班级缓冲区
        /// </summary>
        /// <returns></returns>
        public IList<EnVCClassroom> ListClassroomBuf()
        {
            // Returns the cached list itself, unsorted and uncloned, so any change the caller
            // makes changes the cache directly and bypasses the backend and IsModified.
            return Parent.ClientDataBuf.ClassroomList;
        }
        #endregion
    }
}
