/*
 * Carries a full employee record: identity, address and contact fields, telephony extension,
 * access settings, permission flags and audit stamps. Closed, Birthday, LastLogin and LastEdit are
 * nullable dates, while Created is not.
 */
using System;

namespace EmployeeService.Contracts.DTOs
{
    public class EmployeeDTO
    {
        public int Id { get; set; }

        public int Company { get; set; }

        public string Name { get; set; }

        public string Address { get; set; }

        public string PostalCode { get; set; }

        public string City { get; set; }

        public int? DepartmentId { get; set; }

        public string JobTitle { get; set; }

        public int? AccessLevelId { get; set; }

        public string Login { get; set; }

        public string MetaData { get; set; }

        public string EmailAddress { get; set; }

        /// <summary>
        /// Picture holds raw image bytes and can be null when no picture is sent.
        /// </summary>
        public byte[] Picture { get; set; }

        public string PrivatePhone { get; set; }

        public string PrivateMobile { get; set; }

        /// <summary>
        /// This and the other plain bool flags default to false when a client leaves them out,
        /// unlike the nullable fields.
        /// </summary>
        public bool ReadOnlyAccess { get; set; }

        public string Phone { get; set; }

        public string Extension { get; set; }

        public string ExtensionIP { get; set; }

        public DateTime? LastLogin { get; set; }

        public DateTime? Closed { get; set; }

        public DateTime? Birthday { get; set; }

        public bool IsActive { get; set; }

        public bool AllowEmployeeRecordingsAccess { get; set; }

        public bool SynchronizeCalendar { get; set; }

        public bool AllowMinsideAccess { get; set; }

        public DateTime? LastEdit { get; set; }

        public string LastEditUser { get; set; }

        /// <summary>
        /// Created is non-nullable, so an unset value reads as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime Created { get; set; }

        public string CreatedUser { get; set; }

        /// <summary>
        /// LoginID is a separate nullable integer, kept apart from the Login string.
        /// </summary>
        public int? LoginID { get; set; }

        public int? CompanyLocationID { get; set; }
    }
}
