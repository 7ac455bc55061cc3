/*
 * Pairs a phone number string with its portability and range records.
 */
namespace BackendService.OCH.Contracts.DTO.NumberPlan
{
    public class PhoneNumberDTO
    {
        public string PhoneNumber { get; set; }
        public PortabilityDTO Portability { get; set; }
        public RangeDTO Range { get; set; }
    }
}
