/*
 * Marks a property with the 1-based field position that CSV reading copies into it.
 */
namespace OpenExcel
{
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class CellOrderAttribute : System.Attribute
    {
        
        public int Order { get; set; }

        public CellOrderAttribute(int cellOrder)
        {
            Order = cellOrder;
        }

    }
}
