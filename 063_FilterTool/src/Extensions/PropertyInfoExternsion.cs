using System.ComponentModel;
using System.Reflection;

namespace FilterTool.Extensions
{
    /// <summary>
    /// Extensions to support filter attributes extraction.
    /// </summary>
    public static class PropertyInfoExternsion
    {
        /// <summary>
        /// Getter of descriptor, used to get attributions.
        /// </summary>
        /// <param name="propertyInfo">The propertyInfo.</param>
        public static PropertyDescriptor GetPropertyDescriptor(this PropertyInfo propertyInfo)
        {
            // Looks up the name on the declaring type, so the descriptor reflects that type's
            // registered attributes.
            return TypeDescriptor.GetProperties(propertyInfo.DeclaringType!)[propertyInfo.Name];
        }
    }
}
