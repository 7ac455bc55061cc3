/*
 * Names entry kinds, valued implicitly from 0 (customerInvoice) to 9 (manualDebtorInvoice), so an
 * unset field holds customerInvoice.
 */
namespace Economic.ThirdPartyModels.Enums
{
    public enum EntryType
    {
        customerInvoice,
        customerPayment,
        supplierInvoice,
        supplierPayment,
        financeVoucher,
        reminder,
        openingEntry,
        transferredOpeningEntry,
        systemEntry,
        manualDebtorInvoice,
    }
}
