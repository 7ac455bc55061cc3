/*
 * A named List of ChangedRoleAssignments that adds no members, so it behaves exactly like that
 * list.
 */
using System.Collections.Generic;

namespace IdentityService.DTO
{
    public class ChangedNodeRoleAssignments : List<ChangedRoleAssignments>
    {
    }
}
