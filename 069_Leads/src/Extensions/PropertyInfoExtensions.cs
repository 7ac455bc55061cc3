/*
 * Reflection helpers for copying public instance properties between objects.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
namespace Leads.Extensions
{
    public static class PropertyInfoExtensions
    {
        public static List<PropertyInfo> GetPublicProperties(this System.Type type)
        {
            // Includes inherited public properties, and the result is a fresh list, so callers may
            // remove entries from it.
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)?.ToList() ?? new List<PropertyInfo>();
        }

        public static void UpdateProperties(this object original, object updated, List<string> avoidProperties = null)
        {
            if (updated == null)
                return;

            // Properties come from original's type, so updated must be of that type or a subclass
            // for GetValue to work.
            var properties = original.GetType().GetPublicProperties();

            if (avoidProperties != null)
                properties.RemoveAll(x => avoidProperties.Contains(x.Name));

            foreach (PropertyInfo prop in properties)
            {
                var value = prop.GetValue(updated);

                // GetSetMethod returns only a public setter, so get-only properties and those with
                // non-public setters keep their original values.
                var setter = prop.GetSetMethod();
                if (setter == null)
                    continue;

                prop.SetValue(original, value);
            }
        }
    }
}
