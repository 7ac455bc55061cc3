/*
 * Carries an employee's identity, contact details, picture and links to its company, mobiles and
 * locations as plain settable properties.
 */
using System;
using System.Collections.Generic;

namespace GoogleIntegration.Contracts.DTOs
{
    public class EmployeeDTO
    {
        public int Id { get; set; }

        public int CompanyId { get; set; }

        public string Name { get; set; }
        
        /// <summary>
        /// Nullable, so an employee may have no birthday recorded.
        /// </summary>
        public DateTime? Birthday { get; set; }

        public string EmailAddress { get; set; }

        public string JobTitle { get; set; }

        /// <summary>
        /// Null when no closed date is set.
        /// </summary>
        public DateTime? Closed { get; set; }

        public string Phone { get; set; }

        public string Extension { get; set; }

        public string PrivateMobile { get; set; }

        public string PrivatePhone { get; set; }

        public string Address { get; set; }

        public string City { get; set; }

        public string PostalCode { get; set; }
  
        /// <summary>
        /// Raw picture bytes; null when no picture is set.
        /// </summary>
        public byte[] EmployeePicture { get; set; }

        public CompanyDTO Company { get; set; }

        /// <summary>
        /// Both lists start null, so callers must check before adding or iterating.
        /// </summary>
        public List<MobileDTO> Mobiles { get; set; }

        /// <summary>
        /// Each location holds its own employee list, so the graph can nest employees inside
        /// employees.
        /// </summary>
        public List<CompanyLocationDTO> Locations { get; set; }
    }
}
