/*
 * Pairs a contract id with the id of its correction contract, alongside the relation's own id.
 */
using CustomerContracts.Contracts.Enums;

namespace CustomerContracts.Contracts.DTOs
{
    public class CustomerContractRelationDTO
    {
        public int Id { get; set; }
        public int ContractId { get; set; }
        public int CorrectionContractId { get; set; }
    }
}
