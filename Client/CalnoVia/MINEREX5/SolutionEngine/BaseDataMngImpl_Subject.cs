/*
 * Subject records held in the parent's client-side buffer are added, removed, edited and looked up
 * here. Each write first validates against the buffered SubjectList and then calls the business
 * layer reached through the parent module. Only when that call succeeds does it update the buffer
 * and set the parent's IsModified flag. Reads search the buffer and return clones sorted by
 * Sequence, except ListSubjectBuf, which hands out the buffer itself.
 */
using System;
using System.Collections.Generic;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX5.SolutionEngine
{
    public class BaseDataMngImpl_Subject
    {
        /// <summary>
        /// The parent supplies the buffered list, the business-logic entry point and the
        /// modification flag, so every method reads or writes through it.
        /// </summary>
        internal BaseDataMngImpl Parent { get; private set; }

        public BaseDataMngImpl_Subject(BaseDataMngImpl parent)
        {
            this.Parent = parent;
           
        }

        #region Subject

        /// <summary>
        /// 添加一个学科
        /// </summary>
        /// <param name="value">添加时不需要设置AutoId字段，反回的结果中此AutoId才有值。此值不能为NULL</param>
        /// <exception cref="System.Exception">value值为NULL或其AutoId不等于0</exception>
        /// <returns>加操作失败的话Key Text 才有值,失败原因由Text字段说明.</returns>
        public KeyText<EnVCSubject> AddSubject(EnVCSubject value)
        {
            // A nonzero AutoId marks a stored record, so only new entities are accepted here; the
            // business-layer call assigns the id.
            if (value == null || value.AutoId != 0) throw new Exception("value值为NULL或其AutoId不等于0");

            //检查重名
            KeyText<bool> checkName = EntityCommonFun.ValidateAndLoadSequence(Parent.ClientDataBuf.SubjectList, value);
            // When validation fails, the result has a null Key and the validation message, and the
            // business layer is never called.
            if (!checkName.Key) return new KeyText<EnVCSubject>(null, checkName.Text);

            value.ShortName = value.ShortName.SafeTrim();
            // ShortName is trimmed before submission so the stored copy and the buffered copy
            // agree.
            KeyText<EnVCSubject> rkValue = Parent.ThisModule.BizLogic.BaseData.AddSubject(value);
            if (rkValue.Key != null)
            {
                Parent.IsModified = true;

                // The entity returned by the business layer is buffered, not the caller's
                // argument, so the buffer holds the assigned AutoId.
                Parent.ClientDataBuf.SubjectList.Add(rkValue.Key);
            }
            // The caller gets a clone, so later edits to it do not alter the buffered entity.
            return new KeyText<EnVCSubject>(rkValue.Key == null ? null : rkValue.Key.Clone(), rkValue.Text);
        }

        /// <summary>
        /// 添加一批学科
        /// </summary>
        /// <param name="values">每一项的值设置同AddSubject()方法。false,添加所有项都失败；true,添加操作有的项成功有的项失败时；</param>
        /// <exception cref="System.Exception">values为NULL,或列表中存在值为NULL或其AutoId不等于0的项</exception>
        /// <returns>
        /// 返回值的Key值要么为false（全部都失败），要么为true。
        /// Key为true的时候表示至少有一种学科添加成功，通过返回值的Text字段可以查看添加成功和失败的数量，以及最后一条失败的提示消息。
        /// </returns>
        public KeyText<bool> AddSubjectList(IList<EnVCSubject> values)
        {
            if (values == null) throw new Exception("values不能为NULL.");
            // Every item is checked before any is submitted, so one null or already-stored item
            // throws with nothing added.
            foreach (EnVCSubject value in values)
            {
                if (value == null || value.AutoId != 0) throw new Exception("values值中列表中存在值为NULL或其AutoId不等于0的项");
                value.ShortName = value.ShortName.SafeTrim();
            }
                        
            //检查重名
            KeyText<bool> checkName = EntityCommonFun.ValidateAndLoadSequences(Parent.ClientDataBuf.SubjectList, values);
            // A failed batch validation is returned unchanged, and nothing is submitted.
            if (!checkName.Key) return checkName;

            List<KeyText<EnVCSubject>> addedList = new List<KeyText<EnVCSubject>>();

            // Each item is submitted on its own, so one failure does not stop the rest.
            foreach (EnVCSubject value in values) addedList.Add(Parent.ThisModule.BizLogic.BaseData.AddSubject(value));


            if (addedList.Count != values.Count)
            {
                Parent.ReLoadClientDataBuf();

                Parent.IsModified = true;
                return new KeyText<bool>(false, "添加学科操作失败,原因是：添加过程中服务异常！");
            }
            else
            {
                int totalCtn = 0;
                KeyText<EnVCSubject> lastErrorItem = null;

                foreach (KeyText<EnVCSubject> item in addedList)
                {
                    // An item counts as added only if it came back non-null with a positive
                    // AutoId.
                    if (item.Key != null && item.Key.AutoId > 0)
                    {
                        Parent.IsModified = true;

                        Parent.ClientDataBuf.SubjectList.Add(item.Key);
                        totalCtn++;
                    }
                    else lastErrorItem = item;
                }
                // For example, with 5 submitted and 3 added, Key is true and the text reports 5
                // and 3; the messages of the two failures are not returned.
                KeyText<bool> returnValue = new KeyText<bool>(true, "共提交了" + values.Count + "项添加任务，成功完成了" + totalCtn);

                // When nothing was added, Key becomes false with the last failure's message; the
                // generic message appears only if no failure was recorded, as with an empty list
                // that passed validation.
                if (totalCtn == 0) returnValue = new KeyText<bool>(false, lastErrorItem != null ? lastErrorItem.Text : "添加学科操作失败");

                return returnValue;
            }

        }

        /// <summary>
        /// 删除一个学科
        /// </summary>
        /// <param name="value">value.AutoId != 0</param>
        public KeyText<bool> DeleteSubject(EnVCSubject value)
        {
            if (value == null || value.AutoId == 0) throw new Exception("value为NULL或value.AutoId == 0");

            // The buffered item with the same AutoId is found first, so that buffered object, not
            // the argument, is removed later.
            EnVCSubject matchedItem = Parent.ClientDataBuf.SubjectList.First(e => e.AutoId == value.AutoId);
            if (matchedItem == null) throw new Exception("您要删除的实体与当前显示的内容不一致了！");

            KeyText<bool> rkValue = Parent.ThisModule.BizLogic.BaseData.DeleteSubject(value);
            if (rkValue.Key)
            {
                Parent.IsModified = true;
                // The buffer changes only after the business layer reports success, which keeps
                // the buffer in line with the store.
                Parent.ClientDataBuf.SubjectList.Remove(matchedItem);
            }
            return rkValue;
        }

        /// <summary>
        /// 修改一个学科
        /// </summary>
        /// <param name="value">从QuerySubject()方法获得的实体</param>
        public KeyText<bool> ModifySubject(EnVCSubject value)
        {
            if (value == null || value.AutoId == 0) throw new Exception("value为NULL或value.AutoId == 0");

            EnVCSubject matchedItem = Parent.ClientDataBuf.SubjectList.First(e => e.AutoId == value.AutoId);
            if (matchedItem == null) throw new Exception("您要修改的实体与当前显示的内容不一致了！");

            // Validation runs against a buffer that still holds the old version of this same
            // record.
            KeyText<bool> checkName = EntityCommonFun.ValidateAndLoadSequence(Parent.ClientDataBuf.SubjectList, value);
            if (!checkName.Key) return checkName;

            value.ShortName = value.ShortName.SafeTrim();
            KeyText<bool> rkValue = Parent.ThisModule.BizLogic.BaseData.ModifySubject(value);
            if (rkValue.Key)
            {
                Parent.IsModified = true;
                // Properties are copied onto the existing buffered object instead of replacing it,
                // so references obtained through ListSubjectBuf see the change.
                ExClone.CopyProperty(value, matchedItem);
            }
            return rkValue;
        }

        /// <summary>
        /// 是否存在指定的学科
        /// </summary>
        /// <param name="value">value.AutoId == 0时判断是否存在和name同名的学科；value.AutoId > 0时判断是否存和name同名的学科。</param>
        public bool IsExistSubject(EnVCSubject value)
        {
            string name = value.Name.SafeToLower().SafeTrim();
            // The match ignores case and skips the record with the same AutoId, so a stored record
            // does not match itself. For example, if "Math" with id 4 is buffered, checking " math
            // " with AutoId 4 gives false, and with AutoId 0 gives true.
            return Parent.ClientDataBuf.SubjectList.Any(e => e.Name.SafeToLower() == name && e.AutoId != value.AutoId);
        }

        /// <summary>
        /// 获取指定AutoId的学科（无此项时返回NULL）
        /// </summary>
        public EnVCSubject GetSubject(long autoId)
        {
            // Zero is the AutoId of an unsaved entity, so it can never match a buffered record.
            if (autoId == 0) return null;
            EnVCSubject rkValue = Parent.ClientDataBuf.SubjectList.FirstOrDefault(e => e.AutoId == autoId);
            return rkValue == null ? null : rkValue.Clone();
        }

        /// <summary>
        /// 获取指定名字的学科（无此项时返回NULL）
        /// </summary>
        public EnVCSubject GetSubject(string name)
        {
            name = name.SafeTrim().SafeToLower();
            if (string.IsNullOrEmpty(name)) return null;

            EnVCSubject rkValue = Parent.ClientDataBuf.SubjectList.FirstOrDefault(e => e.Name.SafeToLower() == name);
            // ShortName is consulted only when no Name matches, and empty ShortNames are skipped.
            if (rkValue == null) rkValue = Parent.ClientDataBuf.SubjectList.FirstOrDefault(e => !string.IsNullOrEmpty(e.ShortName) && e.ShortName.SafeToLower() == name);

            return rkValue == null ? null : rkValue.Clone();
        }

        /// <summary>
        /// 查询学科
        /// </summary>
        /// <param name="nameOrPy">可以是学科名字或拼音前缀</param>
        public IList<EnVCSubject> QuerySubject(string nameOrPy)
        {
            nameOrPy = nameOrPy.SafeTrim().SafeToLower();
            List<EnVCSubject> rkValue = new List<EnVCSubject>();
            foreach (EnVCSubject item in Parent.ClientDataBuf.SubjectList.Where(e =>
            {
                // An empty or null query matches every subject.
                if (!string.IsNullOrEmpty(nameOrPy))
                {
                    if (e.Name != null && e.Name.SafeToLower().Contains(nameOrPy)) return true;
                    if (e.ShortName != null && e.ShortName.SafeToLower().Contains(nameOrPy)) return true;

                    // The pinyin test applies only when a converter has been set, and only Name is
                    // checked this way.
                    if (e.Name != null && VCClientAppCommon.HzPyConvert != null && VCClientAppCommon.HzPyConvert.IsKnowTheHz(e.Name, nameOrPy, 1))
                        return true;

                    return false;
                }
                else return true;
            })) rkValue.Add(item.Clone());

            // Results are cloned, then sorted by Sequence.
            return rkValue.OrderBy(e => e.Sequence).ToList();
        }

        /// <summary>
        /// 列出所有学科
        /// </summary>
        public IList<EnVCSubject> ListSubject()
        {
            List<EnVCSubject> rkValue = new List<EnVCSubject>();
            foreach (EnVCSubject item in Parent.ClientDataBuf.SubjectList) rkValue.Add(item.Clone());
            return rkValue.OrderBy(e => e.Sequence).ToList();
        }

        /// <summary>
        /// 列出所有学科(此反回值是基础数据的实际值。你可以直接修改反ListSubject()方法相比具有更好的效率，但是你不能修改或删除此数据的AutoId的值)
        /// </summary>
        public IList<EnVCSubject> ListSubjectBuf()
        {
            // This is the live buffer, so any change made to it shows up in every other method
            // here.
            return Parent.ClientDataBuf.SubjectList;
        }

        #endregion
    }
}
