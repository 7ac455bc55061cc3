/*
 * Both spellings share value one, so they compare equal everywhere.
 */
namespace ErpService.Contracts.Enums
{
    public enum AdditionalCustomerNumberType
    {
        CerrillionAccessNumber = 1,
        CerillionAccessNumber = CerrillionAccessNumber
    }
}
