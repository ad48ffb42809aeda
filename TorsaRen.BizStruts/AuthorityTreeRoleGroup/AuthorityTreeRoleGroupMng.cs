/*
 * Builds, once per type argument T, a lookup from integer authority codes to role group names. It
 * gets these by reflecting over T's public static integer fields and, recursively, its public
 * nested classes. The static constructor fills the dictionary before HasRoleGroup can run. Each
 * field's value becomes a key, and that field's RoleGroup attributes become its list.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TorsaRen.Extend;

namespace TorsaRen.BizStruts.AuthorityTreeRoleGroup
{
    public static class AuthorityTreeRoleGroupMng<T>
    {
        /// <summary>
        /// Written once in the static constructor and only read afterwards.
        /// </summary>
        private static IDictionary<int, IList<string>> RoleGroupDict;

        static AuthorityTreeRoleGroupMng()
        {
            Dictionary<int, IList<string>> roleGroupDict = new Dictionary<int, IList<string>>();
            // The list read from T's own attributes is the root parent; it never becomes a
            // dictionary value itself.
            LoadRoleGroupAttribute(typeof(T), GetRoleGroupAttribute(typeof(T)), roleGroupDict);
            // If loading throws, type initialization fails and every later use of this T throws
            // TypeInitializationException.
            RoleGroupDict = roleGroupDict;
        }

        private static void LoadRoleGroupAttribute(Type type, IList<string> parentRoleGroup, IDictionary<int, IList<string>> roleGroupDict)
        {
            foreach (FieldInfo item in type.GetFields(BindingFlags.Public | BindingFlags.Static))
                if (item.FieldType == typeof(int) || item.FieldType == typeof(short) || item.FieldType == typeof(long))
                {
                    // A long field outside the int range makes Convert.ToInt32 throw
                    // OverflowException.
                    int authority = Convert.ToInt32(item.GetValue(null));
                    if (authority == 0)
                        throw new Exception("[TorsaRen.BizStruts.AuthorityTreeRoleGroup]RoleGroupAttribute中，没有为tag属性选择“有效属性”？");
                    IList<string> newRoleGroup = GetRoleGroupAttribute(item);
                    // One dictionary is shared by every recursive call, so a code repeated
                    // anywhere in the nested tree throws, not only within one class.
                    if (roleGroupDict.ContainsKey(authority))
                        throw new Exception("[TorsaRen.BizStruts.AuthorityTreeRoleGroup]RoleGroupAttribute中，定义了相同的子分类导致Dictionary出现二义性：" + authority);
                    parentRoleGroup.Append(newRoleGroup);
                    roleGroupDict.Add(authority, newRoleGroup);
                }

            // A nested class gets no key of its own; its attribute list becomes the parent passed
            // down for its fields.
            foreach (Type item in type.GetNestedTypes(BindingFlags.Public))
                if (item.IsClass)
                {
                    IList<string> newRoleGroup = GetRoleGroupAttribute(item);
                    parentRoleGroup.Append(newRoleGroup);
                    LoadRoleGroupAttribute(item, newRoleGroup, roleGroupDict);
                }
        }

        private static IList<string> GetRoleGroupAttribute(Type type)
        {
            IList<string> buf = new List<string>();
            // Passing false skips inherited attributes; the FieldInfo overload below reads
            // attributes the same way.
            foreach (object item in type.GetCustomAttributes(false))
                if (item is RoleGroupAttribute)
                    buf.Add((item as RoleGroupAttribute).RoleGroupName);
            return buf;
        }

        private static IList<string> GetRoleGroupAttribute(FieldInfo fileInfo)
        {
            IList<string> buf = new List<string>();
            foreach (object item in fileInfo.GetCustomAttributes(false))
                if (item is RoleGroupAttribute)
                    buf.Add((item as RoleGroupAttribute).RoleGroupName);
            return buf;
        }

        public static bool HasRoleGroup(int authority, string roleGroup)
        {
            IList<string> roleGroupList = null;
            // A code missing from the tree yields false.
            if (!RoleGroupDict.TryGetValue(authority, out roleGroupList))
                return false;
            if (roleGroupList == null || roleGroupList.Count == 0) // 如果没有定义角色组，那表示此分类对所有角色组都开放此权限，也返回true
                return true;
            foreach (string item in roleGroupList)
                if (item == roleGroup)
                    return true;
            return false;
        }
    }
}
