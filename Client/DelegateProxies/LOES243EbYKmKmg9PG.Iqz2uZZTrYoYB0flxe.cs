using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace DelegateProxies
{
    internal class ProxyDelegateBinder
    {
        internal static Module ManifestModule;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindDelegates(int typemdt)
        {
            // 0x02000000 is the TypeDef table prefix of a metadata token, so typemdt is a row
            // number within that table.
            Type type = ManifestModule.ResolveType(33554432 + typemdt);
            FieldInfo[] fields = type.GetFields();
            foreach (FieldInfo fi in fields)
            {
                // A field token plus 0x06000000 is used as a MethodDef token, so each field's row
                // number must equal the row number of its target method.
                MethodInfo mi = (MethodInfo)ManifestModule.ResolveMethod(fi.MetadataToken + 100663296);
                // Static fields only, since null is passed as the target. Each field must be typed
                // as the resolved delegate type.
                fi.SetValue(null, (MulticastDelegate)Delegate.CreateDelegate(type, mi));
            }
        }

        static ProxyDelegateBinder()
        {
            // Cached once so that every BindDelegates call resolves tokens against this assembly's
            // own module.
            ManifestModule = typeof(ProxyDelegateBinder).Assembly.ManifestModule;
        }

        internal delegate void ObjectCallback(object o);
    }
}
