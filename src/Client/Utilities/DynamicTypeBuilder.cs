using System.Reflection;
using System.Reflection.Emit;

namespace Client.Utilities
{
    /// <summary>
    /// Builds, at run time, a report row type that derives from a fixed report model and adds one
    /// public read/write property per user-defined form field.
    /// </summary>
    public static class DynamicTypeBuilder
    {
        private static readonly ModuleBuilder moduleBuilder = AssemblyBuilder
            .DefineDynamicAssembly(new AssemblyName("Client.DynamicTypes"), AssemblyBuilderAccess.Run)
            .DefineDynamicModule("Client.DynamicTypes");

        private static readonly object kilit = new();
        private static int sayac;

        /// <summary>
        /// Each call makes a new type (the fields of a form may differ between calls); its name is
        /// typeName plus a running number. A property the base type already has is not declared
        /// again.
        /// </summary>
        public static Type CreateDynamicType(string typeName, Dictionary<string, Type> properties, Type baseType = null)
        {
            baseType ??= typeof(object);
            lock (kilit)
            {
                var typeBuilder = moduleBuilder.DefineType($"{typeName}_{++sayac}",
                    TypeAttributes.Public | TypeAttributes.Class | TypeAttributes.AutoClass | TypeAttributes.AnsiClass | TypeAttributes.BeforeFieldInit,
                    baseType);
                typeBuilder.DefineDefaultConstructor(MethodAttributes.Public | MethodAttributes.SpecialName | MethodAttributes.RTSpecialName);

                foreach (var (ad, tur) in properties ?? new Dictionary<string, Type>())
                {
                    if (string.IsNullOrWhiteSpace(ad) || baseType.GetProperty(ad) != null)
                        continue;
                    OzellikEkle(typeBuilder, ad, tur ?? typeof(string));
                }

                return typeBuilder.CreateType();
            }
        }

        private static void OzellikEkle(TypeBuilder typeBuilder, string ad, Type tur)
        {
            var alan = typeBuilder.DefineField("_" + ad, tur, FieldAttributes.Private);
            var ozellik = typeBuilder.DefineProperty(ad, PropertyAttributes.HasDefault, tur, null);
            const MethodAttributes erisim = MethodAttributes.Public | MethodAttributes.SpecialName | MethodAttributes.HideBySig;

            var get = typeBuilder.DefineMethod("get_" + ad, erisim, tur, Type.EmptyTypes);
            var getIl = get.GetILGenerator();
            getIl.Emit(OpCodes.Ldarg_0);
            getIl.Emit(OpCodes.Ldfld, alan);
            getIl.Emit(OpCodes.Ret);

            var set = typeBuilder.DefineMethod("set_" + ad, erisim, null, new[] { tur });
            var setIl = set.GetILGenerator();
            setIl.Emit(OpCodes.Ldarg_0);
            setIl.Emit(OpCodes.Ldarg_1);
            setIl.Emit(OpCodes.Stfld, alan);
            setIl.Emit(OpCodes.Ret);

            ozellik.SetGetMethod(get);
            ozellik.SetSetMethod(set);
        }
    }
}
