/*
 * Copies public property values that are both readable and writable on the base type from a
 * base-type instance onto a derived-type target by reflection, finding each target property by
 * name. A null source leaves the target unchanged.
 */
using System.Reflection;

namespace WpfControls.Converters
{
    public static class InheritanceExtension
    {
        public static void FillBaseProperties<T, Tbase>(this T target, Tbase baseInstance)
            where T : Tbase
        {
            if (baseInstance == null)
            {
                return;
            }

            var obj1Type = typeof(T);
            var obj2Type = typeof(Tbase);

            // Properties are taken from Tbase, so properties that only T declares are left
            // untouched.
            var propertiesTarget = obj2Type.GetProperties();

            foreach (var prop in propertiesTarget)
            {
                if (!prop.CanRead || !prop.CanWrite)
                {
                    continue;
                }

                var value = prop.GetValue(baseInstance, null);
                var targetProp = obj1Type.GetProperty(prop.Name);
                targetProp.SetValue(target, value, null);
            }
        }
    }
}
