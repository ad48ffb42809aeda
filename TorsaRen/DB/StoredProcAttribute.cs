/*
 * Marks a class with a stored procedure name, allowing one per class and passing it to subclasses.
 * Clone returns a shallow MemberwiseClone copy.
 */
using System;
using System.Runtime.CompilerServices;

namespace TorsaRen.DB{
    [AttributeUsage(AttributeTargets.Class, Inherited=true, AllowMultiple=false)]
    public class StoredProcAttribute:Attribute{
        private string m_Name;
        public String StoredProcedureName { [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Name; } [MethodImpl(MethodImplOptions.NoInlining)] set { m_Name = value; } }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public new StoredProcAttribute Clone() {return this.MemberwiseClone() as StoredProcAttribute;}
    }
}
