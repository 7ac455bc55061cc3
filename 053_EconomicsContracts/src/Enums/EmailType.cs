/*
 * Gives two email kinds fixed numeric values instead of the default numbering.
 */
namespace Economics.Contracts.Enums
{
    public enum EmailType
    {
        invoiceNumber = 121,
        orderNumber = 125
    }
}
