/*
 * Bundles functions, roles and role nodes into one object.
 */
using System.Collections.Generic;

namespace IdentityService.DTO
{
    public class RolesFunctionsAndNodes
    {
        /// <summary>
        /// All three lists start empty rather than null, so callers can add to or enumerate any of
        /// them without null checks.
        /// </summary>
        public RolesFunctionsAndNodes()
        {
            Functions = new List<Function>();
            Roles = new List<Role>();
            Nodes = new List<RoleNode>();
        }

        public List<Function> Functions { get; set; }
        public List<Role> Roles { get; set; }
        public List<RoleNode> Nodes { get; set; }
    }
}
