/*
 * Reduced form of DefaultExtensionDTO that holds only the employee id and the extension string.
 */
namespace ExtensionStatusService.Contracts.DTOs
{
    public class DefaultExtensionSimpleDTO
    {
        public int EmployeeId { get; set; }
        public string Extension { get; set; }
    }
}
