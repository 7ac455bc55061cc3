/*
 * Gives a property the display name that BasicCSVDocument.AddHeader writes instead of the property
 * name.
 */
namespace OpenExcel
{
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class NameAttribute : System.Attribute
    {

        public string DisplayName { get; set; }

        public NameAttribute()
        {
        }
        public NameAttribute(string displayName)
        {
            DisplayName = displayName;
        }

    }
}
