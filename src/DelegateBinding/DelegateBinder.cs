/*
 * Fills static delegate fields at run time by resolving metadata tokens in the assembly's own
 * manifest module.
 */
using System;
using System.Reflection;


namespace DelegateBinding
{
    internal class DelegateBinder
    {
        internal static Module ManifestModule;

        internal static void BindDelegateFields(int typeDefRow)
        {
            // 33554432 is 0x02000000, the TypeDef table tag, so row 5 gives token 0x02000005.
            Type type = ManifestModule.ResolveType(33554432 + typeDefRow);
            foreach (FieldInfo fieldInfo in type.GetFields())
            {
                // Example: field token 0x04000003 plus 0x06000000 gives 0x0A000003.
                MethodInfo method = (MethodInfo)ManifestModule.ResolveMethod(fieldInfo.MetadataToken + 100663296);
                fieldInfo.SetValue(null, Delegate.CreateDelegate(type, method));
            }
        }

        static DelegateBinder()
        {
            ManifestModule = typeof(DelegateBinder).Assembly.ManifestModule;
        }

        internal delegate void NotifyHandler(object o);
    }
}
