/*
 * Organises entities into a tree by string codes in which each level adds CodeStep characters, so
 * a parent code is its child's code minus the last CodeStep characters. TreeCodeBuilder links flat
 * node lists into trees through AddChild, searches and walks them by code prefix and depth, and
 * proposes unused child codes. TreeCodeHelper checks new or replacement codes, relying on
 * subclasses for lookup.
 */
using System;
using System.Collections.Generic;
using TorsaRen.Extend;

namespace TorsaRen.Framework
{
    public static class TreeCodeBuilder<T> where T : ITreeCodeNode<T>
    {
        public static IList<T> BuildTree(IEnumerable<T> values, int CodeStep)
        {
            // Nodes are keyed and sorted by code, so a duplicate code makes Add throw; codes
            // shorter than one step are dropped.
            SortedList<string, T> vList = new SortedList<string, T>();
            foreach (T v in values)
            {
                if (!string.IsNullOrEmpty(v.Code) && v.Code.Length >= CodeStep)
                    vList.Add(v.Code, v);
            }
            List<T> vRet = new List<T>();
            foreach (KeyValuePair<string, T> t in vList)
            {
                // With CodeStep 2, "0102" is attached under "01", while a code whose parent is not
                // in the list, such as "0305" without "03", is returned as a root.
                string vParentCode = t.Key.Substring(0, t.Key.Length - CodeStep);
                T vParent;
                if (vList.TryGetValue(vParentCode, out vParent))
                    vParent.AddChild(t.Value);
                else
                    vRet.Add(t.Value);
            }
            return vRet;
        }

        public static T Find(IEnumerable<T> tree,string code)
        {
            if (string.IsNullOrEmpty(code) || tree == null) return default(T);
            foreach (T t in tree)
            {
                if (code == t.Code) return t;
                // Once a node's code is a prefix of the target, the search goes into that node's
                // children only and returns their result, so later siblings are never checked.
                if (code.StartsWith(t.Code))  return Find(t.EachChild(), code);
            }
            return default(T);
        }

        public static T FindParent(IEnumerable<T> tree, string code, int layer,int CodeStep)
        {
            if (string.IsNullOrEmpty(code) || tree == null) return default(T);
            // Layer counts from zero: for code "010203", layer 1 and step 2, the prefix is "0102";
            // a code no longer than that prefix has no ancestor at that layer.
            int vLength = (layer + 1) * CodeStep;
            if (code.Length <= vLength) return default(T);
            return Find(tree,code.Substring(0, vLength));
        }

        public static IEnumerable<T> EachNode(IEnumerable<T> tree)
        {
            foreach (T t in tree)
            {
                yield return t;
                foreach (T t2 in EachNode(t.EachChild()))
                    yield return t2;
            }
        }

        /// <summary>
        /// Yields only nodes whose code length is exactly (layer + 1) * CodeStep, for example
        /// length 4 for layer 1 and step 2.
        /// </summary>
        public static IEnumerable<T> EachFaceNode(IEnumerable<T> tree, int layer, int CodeStep)
        {
            foreach (T t in EachNode(tree, layer, CodeStep))
            {
                if (t.Code.Length == (layer + 1) * CodeStep)
                    yield return t;
            }
        }

        private static IEnumerable<T> EachNode(IEnumerable<T> tree,int layer, int CodeStep)
        {
            foreach (T t in tree)
            {
                // Nodes deeper than the target layer are skipped, and nodes already at that layer
                // are not descended into, which keeps the walk off lower levels.
                if (t.Code.Length > (layer + 1) * CodeStep)
                    continue;
                yield return t;
                if (t.Code.Length >= (layer + 1) * CodeStep)
                    continue;
                foreach (T t2 in EachNode(t.EachChild(), layer, CodeStep))
                    yield return t2;
            }
        }

        /// <summary>
        /// 在一个编码体系中获取新的编码。
        /// </summary>
        /// <param name="parentCode">新编码的父级编码。不能为null。如果为空值或为String.Empty，则新编码为顶级编码。如果有子代，则parentCode必须是children中所有编码的前导。</param>
        /// <param name="children">parentCode的所有子代。只有编码属性有意义。</param>
        /// <returns></returns>
        public static string GetNewCode(string parentCode, IList<T> children,int CodeStep)
        {
            return GetNewCode(parentCode, children, 1000,CodeStep);
        }

        /// <summary>
        /// 在一个编码体系中获取新的编码。
        /// </summary>
        /// <param name="parentCode">新编码的父级编码。不能为null。如果为空值或为String.Empty，则新编码为顶级编码。如果有子代，则parentCode必须是children中所有编码的前导。</param>
        /// <param name="children">parentCode的所有子代。只有编码属性有意义。</param>
        /// <param name="GetNewCodeTryCount">尝试生成新编码的次数。超过尝试次数则退出，防止死循环。</param>
        /// <returns></returns>
        public static string GetNewCode(string parentCode,IList<T> children, int GetNewCodeTryCount,int CodeStep)
        {
            // The first child gets a code ending in 1 and padded to one step, so parent "01" with
            // step 2 gives "0101".
            if (children.Count == 0) return parentCode+new string('0', CodeStep-1) + "1";
            SortedList<string,bool> vList = new SortedList<string,bool>();
            foreach(T t in children)
            {
                if (!t.Code.StartsWith(parentCode)) throw new Exception("因为items必须是parentcode="+parentCode+"的子级,但item.Code="+t.Code);
                vList.Add(t.Code, false);
            }
            int i = 0;
            int vLengthMustBe = string.IsNullOrEmpty(parentCode) ? 0 : parentCode.Length;
            // Candidates come from GetNextStringCode of each existing code in ascending order; one
            // is accepted only if it is exactly one step longer than the parent and not already
            // used, so successors of deeper descendants are rejected.
            foreach (string vCode  in vList.Keys)
            {
                string vNewCode = vCode.GetNextStringCode(null);
                if (vNewCode.Length == vLengthMustBe + CodeStep && !vList.ContainsKey(vNewCode))
                    return vNewCode;
                i++;
                // Null is returned when the try count is exceeded or no candidate qualifies.
                if (i > GetNewCodeTryCount) return null;
            }
            return null;
        }

        /// <summary>
        /// 获取某个对象的直属子项,如果该对象本身都没有取到则返回null;
        /// </summary>
        public static IList<T> GetChileren(IList<T> tree, string parentCode)
        {
            T vEnd = Find(tree, parentCode);
            if (vEnd == null) return null;
            return new List<T>(vEnd.EachChild());
        }

    }

    #region ITreeCodeNode
    public interface ITreeCodeNode<T>
    {
        string Code { get; set; }
        T Parent { get; }
        void AddChild(T child);
        IList<T> EachChild();
    }
    #endregion

    #region TreeCodeHelper
    /// <summary>
    /// Subclasses supply lookup by code and the longest descendant code length under a parent; with
    /// the defaults a code can have at most 20 characters.
    /// </summary>
    public abstract class TreeCodeHelper<T> where T : ITreeCodeNode<T>
    {
        /// <summary>
        /// 编码一个步长所占的字符。
        /// </summary>
        protected int CodeStep = 2;
        /// <summary>
        /// 编码的最大深度。
        /// </summary>
        protected int MaxDeep = 10;
        protected abstract T GetEntityByCode(string code);
        protected abstract int GetChildrenCodeLengthMax(string parentCode);



        public string GetParentCode(string code)
        {
            // A top-level code gives an empty parent code, and a code shorter than CodeStep makes
            // Substring throw.
            return code.Substring(0, code.Length - CodeStep);
        }
        /// <summary>
        /// 判断一个要新建的编码是否正确
        /// </summary>
        /// <param name="newCode"></param>
        /// <returns></returns>
        public KeyText<bool> TestNewCode(string newCode)
        {
            // With step 2, "010" fails the multiple check and a 22-character code exceeds the
            // default limit of 20.
            if (string.IsNullOrEmpty(newCode) || newCode.Length % CodeStep != 0 || newCode.Length>CodeStep * MaxDeep)
                return new KeyText<bool>(false, "编码长度必须为大于0小于 " + CodeStep + " 的整倍数,且小于 " + CodeStep * MaxDeep);
            if (!newCode.IsCodeString()) return new KeyText<bool>(false, "编码的字符不正确");

            string vParentCode = GetParentCode(newCode);
            if (!string.IsNullOrEmpty(vParentCode))
            {
                //需要父级编码存在
                T vP = GetEntityByCode(vParentCode);
                if (vP == null) return new KeyText<bool>(false, "缺少父级编码");
            }
            if (GetEntityByCode(newCode) != null) return new KeyText<bool>(false,"编码已被占用");
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 判断一个编码是否可以改回新编码。
        /// </summary>
        /// <param name="oldCode"></param>
        /// <param name="newCode"></param>
        /// <returns></returns>
        public KeyText<bool> TestReplaceCode(string oldCode, string newCode)
        {
            if (oldCode == newCode) return new KeyText<bool>(true);
            T item = GetEntityByCode(oldCode);
            if (item == null) throw new Exception("oldCode既不是顶级编码也找不到对应的父级编码:" + oldCode.ToStr());
            KeyText<bool> vTest = TestNewCode(newCode);
            if (!vTest.Key) return vTest;
            if (newCode.StartsWith(oldCode)) return new KeyText<bool>(false, "旧编码是新编码的父级，你不能这样做");
            //长度可以延长，但需要判断原有最大下级的长度和
            if (newCode.Length > item.Code.Length)
            {
                int vMax = GetChildrenCodeLengthMax(oldCode);
                //业务逻辑错误：虽然存在父级，但最大下级却比父级小
                if (vMax != 0 && vMax < oldCode.Length) throw new Exception("业务逻辑错误：虽然存在父级，但最大下级却比父级小");
                // The deepest descendant grows by the same amount as the code: with vMax 20, an
                // old length of 2 and a new length of 4, the result is 22, above the default 20,
                // so it is refused; vMax 0 means no descendants.
                if (vMax != 0 && vMax - item.Code.Length + newCode.Length > MaxDeep * CodeStep)
                    return new KeyText<bool>(false, "会出现深度超过最大深度,不能这样做");
            }
            return new KeyText<bool>(true);
        }


    }

    #endregion
}
