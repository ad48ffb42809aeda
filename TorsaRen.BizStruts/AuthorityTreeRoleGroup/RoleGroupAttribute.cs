/*
 * Names one role group on a class or field; AllowMultiple lets several be stacked, and each one's
 * RoleGroupName is collected into a list by the reflection reader.
 */
using System;

namespace TorsaRen.BizStruts.AuthorityTreeRoleGroup
{
    [AttributeUsage( AttributeTargets.Class | AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
    public class RoleGroupAttribute : Attribute
    {
        public string RoleGroupName { get; set; }

        public RoleGroupAttribute(string roleGroupName)
        {
            this.RoleGroupName = roleGroupName;
        }

        public RoleGroupAttribute Clone()
        {
            return MemberwiseClone() as RoleGroupAttribute;
        }
    }
}
