/*
 * Names payment terms kinds, valued implicitly 0 to 9; net is 0, so an unset field holds net.
 */
namespace Economic.ThirdPartyModels.Enums
{
    public enum PaymentTermsType
    {
        net,
        invoiceMonth,
        paidInCash,
        prepaid,
        dueDate,
        factoring,
        invoiceWeekStartingSunday,
        invoiceWeekStartingMonday,
        creditcard,
        avtaleGiro
    }
}
