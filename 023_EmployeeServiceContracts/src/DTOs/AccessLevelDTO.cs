/*
 * Carries an access level's name, numeric Level, company and search scope, and audit stamps for
 * when and by whom it was created and last edited.
 */
using System;

namespace EmployeeService.Contracts.DTOs
{
    public class AccessLevelDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int Level { get; set; }

        public bool AllCompanies { get; set; }

        /// <summary>
        /// Unlike AllCompanies this flag is nullable, so it can also be sent as null.
        /// </summary>
        public bool? GlobalSearch { get; set; }

        public DateTime? LastEdit { get; set; }

        public string LastEditUser { get; set; }

        public DateTime? Created { get; set; }

        public string CreatedUser { get; set; }
    }
}
