/*
 * Copies each public property that is both readable and writable from a base-typed instance onto a
 * derived-typed target by reflection, matching properties by name.
 */
using System.Reflection;

namespace Mobiles.Presentation  
{
    internal static class InheritanceExtension
    {
        public static void FillBaseProperties<T,Tbase>(this T target, Tbase baseInstance)
            where T : Tbase
        {
            // A null source leaves the target untouched.
            if (baseInstance == null)
                return;

            var derivedProps = typeof(T);
            var basePropNames = typeof(Tbase);
            PropertyInfo[] baseProps = basePropNames.GetProperties();
            
            foreach (PropertyInfo prop in baseProps)
            {
                if (!prop.CanRead || !prop.CanWrite) 
                    continue;

                var baseValue = prop.GetValue(baseInstance, null);
                // Since T derives from Tbase, the lookup by name finds the inherited property on
                // the derived type.
                var derivedProp = derivedProps.GetProperty(prop.Name);
                derivedProp.SetValue(target, baseValue, null);
            }
        }
    }
}
