/*
 * Names a unit by number and name; InvoiceLineDTO refers to it.
 */
namespace Economics.Contracts.DTOs
{
    public class Unit
    {
        public int UnitNumber { get; set; }
        public string Name { get; set; }
    }
}
