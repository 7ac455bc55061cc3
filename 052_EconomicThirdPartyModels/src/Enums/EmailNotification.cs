/*
 * Names notification kinds with explicit values 0 to 3, so invoices is the default.
 */
namespace Economic.ThirdPartyModels.Enums
{
    public enum EmailNotification
    {
        invoices = 0,
        orders = 1,
        quotations = 2,
        reminders = 3
    }
}
