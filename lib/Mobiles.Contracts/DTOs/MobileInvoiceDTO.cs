namespace Mobiles.Contracts.DTOs
{
    /// <summary>
    /// How a mobile subscription is invoiced; a mobile with no invoice is not in use.
    /// </summary>
    public class MobileInvoiceDTO
    {
        public virtual string InvoiceText { get; set; }
    }
}
