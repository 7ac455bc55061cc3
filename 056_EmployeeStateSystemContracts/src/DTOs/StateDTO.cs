/*
 * Describes a state: its name, default colour, icon, default and hidden flags, Priority and
 * DisplayOrder integers, and who created and last edited it and when.
 */
using System;

namespace EmployeeStateSystem.Contracts.DTOs
{
    public class StateDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string DefaultColor { get; set; }
        public bool IsDefault { get; set; }
        public int Priority { get; set; }
        public int DisplayOrder { get; set; }
        public bool Hidden { get; set; }
        public string Icon { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
