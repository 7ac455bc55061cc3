/*
 * Holds contract counts for one product group, split by status, plus a total, the group's id and
 * an optional loaded group object.
 */
namespace CustomerContracts.Contracts.DTOs
{
    public class ContractSummaryDTO
    {
        public virtual int Active { get; set; }
        public virtual int Temporary { get; set; }
        public virtual int Closed { get; set; }
        public virtual int Total { get; set; }
        public virtual int ProductGroupId { get; set; }
        public virtual ProductGroupDTO ProductGroup { get; set; }
    }
}
