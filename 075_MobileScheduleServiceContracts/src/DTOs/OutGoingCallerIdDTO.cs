/*
 * Pairs a company integer with an outGoingCallerId string.
 */
namespace MobileScheduleService.Contracts.DTOs
{
    public class OutGoingCallerIdDTO
    {
        public int company { get; set; }
        public string outGoingCallerId { get; set; }
    }
}
