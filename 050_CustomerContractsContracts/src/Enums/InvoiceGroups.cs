/*
 * Invoice groups with explicit codes that don't follow declaration order; none is zero, so
 * default(InvoiceGroups) matches no named member.
 */
namespace CustomerContracts.Contracts.Enums
{
    public enum InvoiceGroups
    {
        NOT_SET = 1,
        YEARLY_INVOICING = 2,
        HALF_YEARLY_INVOICING = 3,
        QUATERLY_INVOICING = 6,
        MONTHLY_INVOICING = 4,
        Missing_ONE_Months = 7,
        Missing_TWO_MONTHS = 5,
        SPECIAL_INVOICING = 8
    }
}
