/*
 * Change set for roles: integer IDs to delete, and full Role objects to update or to insert; all
 * three lists start null.
 */
using System.Collections.Generic;

namespace IdentityService.DTO
{
    public class ChangedRoles
    {
        public List<int> RolesToDelete { get; set; }
        public List<Role> RolesToUpdate { get; set; }
        public List<Role> RolesToInsert { get; set; }

    }
}
