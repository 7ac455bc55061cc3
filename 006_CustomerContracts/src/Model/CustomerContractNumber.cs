/*
 * Pairs a contract id with its contract number as plain settable properties.
 */
namespace CustomerContracts.Model
{
    public class CustomerContractNumber
    {
        public int ContractId { get; set; }
        public string ContractNumber { get; set; }
    }
}
