/*
 * Attaches a format string to a property; without the constructor argument, Format stays null.
 */
namespace OpenExcel
{
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class FormatAttribute : System.Attribute
    {
        public string Format { get; set; }

        public FormatAttribute()
        {
        }

        public FormatAttribute(string format)
        {
            Format = format;
        }
    }
}
