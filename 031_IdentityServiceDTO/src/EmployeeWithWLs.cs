/*
 * Pairs one EmployeeDTO with a list of further EmployeeDTOs under WLUsers; the list starts null.
 */
using System.Collections.Generic;

namespace IdentityService.DTO
{
    public class EmployeeWithWLs
    {
        public EmployeeDTO Employee { get; set; }
        public List<EmployeeDTO> WLUsers { get; set; }
    }
}
