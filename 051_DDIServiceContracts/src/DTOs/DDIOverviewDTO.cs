/*
 * Groups two DDIGroupDTO summaries, one for open DDIs and one for closed; either may be null.
 */
namespace DDIService.Contracts.DTOs
{
    public class DDIOverviewDTO
    {
        public DDIGroupDTO OpenDDIs { get; set; }
        public DDIGroupDTO ClosedDDIs { get; set; }
    }
}
