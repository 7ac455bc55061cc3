/*
 * Employee record tied to a company by CompanyID, with an optional embedded CompanyDTO.
 * AccessLevelID, IsActive, Closed and LastEdit are nullable, so each can be absent.
 */
using System;

namespace IdentityService.DTO
{
    public class EmployeeDTO
    {
        public int ID { get; set; }

        public int CompanyID { get; set; }

        public int? AccessLevelID { get; set; }

        public string Name { get; set; }

        public string Login { get; set; }

        public string EmailAddress { get; set; }

        public DateTime? Closed { get; set; }

        public bool? IsActive { get; set; }

        public string AccessLevel { get; set; }

        public DateTime? LastEdit { get; set; }

        public string LastEditUser { get; set; }

        /// <summary>
        /// Virtual, so a derived class can override it; nothing here keeps Company.ID equal to
        /// CompanyID.
        /// </summary>
        public virtual CompanyDTO Company { get; set; }
    }
}
