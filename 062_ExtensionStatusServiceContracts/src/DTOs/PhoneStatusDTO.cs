/*
 * Holds one status value of a given kind for an extension within a company.
 */
using ExtensionStatusService.Contracts.Enums;

namespace ExtensionStatusService.Contracts.DTOs
{
    public class PhoneStatusDTO
    {
        public int CompanyId { get; set; }
        public string Extension { get; set; }
        public string Value { get; set; }
        /// <summary>
        /// Defaults to DND, value 0, when never assigned.
        /// </summary>
        public StatusType StatusType { get; set; }
    }
}
