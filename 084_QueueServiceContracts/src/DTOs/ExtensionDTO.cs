/*
 * Describes an extension with an optional mobile number and employee, plus one property computed
 * from the mobile number.
 */
namespace QueueService.Contracts.DTOs
{
    public class ExtensionDTO
    {
        public int Extension { get; set; }
        public string MobileNumber { get; set; }
        public int? EmployeeId { get; set; }
        /// <summary>
        /// Has no setter and follows MobileNumber. It is true only for text that is not all
        /// whitespace, so null, empty or "  " give false.
        /// </summary>
        public bool IsMobile
        {
            get { return !string.IsNullOrWhiteSpace(MobileNumber); }
        }
    }
}
