/*
 * Pairs a contract id with an older contract id in one redeem record.
 */
namespace CustomerContracts.Contracts.DTOs
{
    public class CustomerContractRedeemDTO
    {
        public virtual int Id { get; set; }
        public virtual int ContractId { get; set; }
        public virtual int OldContractId { get; set; }
    }
}
