/*
 * Call kinds numbered from 0; Other is the default.
 */
namespace ContractRating.Contracts.Enums
{
    public enum InvoiceCallType
    {
        Other,
        Mobile,
        Fixnet,
        FixnetOutbound
    }
}
