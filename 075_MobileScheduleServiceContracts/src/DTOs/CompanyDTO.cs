/*
 * Pairs a CompanyId with a WLOperatorId; both are non-nullable integers.
 */
namespace MobileScheduleService.Contracts.DTOs
{
    public class CompanyDTO
    {
        public int CompanyId { get; set; }

        public int WLOperatorId { get; set; }
    }
}
