/*
 * Bundles one RoleNode with a list of full Role objects.
 */
using System.Collections.Generic;

namespace IdentityService.DTO
{
    public class NodeAndRoles
    {
        /// <summary>
        /// Roles starts as an empty list so callers can add to it without a null check; Node stays
        /// null.
        /// </summary>
        public NodeAndRoles()
        {
            Roles = new List<Role>();
        }

        public RoleNode Node { get; set; }

        public List<Role> Roles { get; set; }

    }
}
