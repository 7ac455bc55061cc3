/*
 * Plain data holder carrying a record id together with a company id and a WLOperatorId.
 */
using SelnoNex.Contracts.Enums;

namespace SelnoNex.Contracts.DTOs
{
    public class CompanyDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public int WLOperatorId { get; set; }
    }
}
