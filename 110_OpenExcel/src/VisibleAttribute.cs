/*
 * Attaches a Visible flag to a property; the parameterless constructor leaves it false, as bool
 * defaults.
 */
namespace OpenExcel
{
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class VisibleAttribute : System.Attribute
    {
        public bool Visible { get; set; }
        public VisibleAttribute()
        {
        }

        public VisibleAttribute(bool visible)
        {
            Visible = visible;
        }
    }
}
