/*
 * Company record with its white-label operator ID and name, a nullable Closed date, an IsActive
 * flag and audit fields.
 */
using System;

namespace IdentityService.DTO
{
    public class CompanyDTO
    {
        public int ID { get; set; }

        public int WLOperatorID { get; set; }

        public string WLName { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Closed and IsActive are set independently; nothing in this type keeps the two
        /// consistent.
        /// </summary>
        public DateTime? Closed { get; set; }
        
        public bool IsActive { get; set; }
        public DateTime Created { get; set; }

        public string CreatedUser { get; set; }

        public DateTime? LastEdit { get; set; }

        public string LastEditUser { get; set; }
    }
}
