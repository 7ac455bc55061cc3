/*
 * Records, for one NodeID, the role IDs assigned and the role IDs removed; both lists are null
 * until set.
 */
using System.Collections.Generic;

namespace IdentityService.DTO
{
    public class ChangedRoleAssignments
    {
        public int NodeID { get; set; }
        public List<int> RolesAssigned { get; set; }
        public List<int> RolesRemoved { get; set; }
    }
}
