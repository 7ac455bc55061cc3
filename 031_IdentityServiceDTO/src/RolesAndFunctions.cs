/*
 * Bundles a list of Function objects with a list of Role objects.
 */
using System.Collections.Generic;

namespace IdentityService.DTO
{
    public class RolesAndFunctions
    {
        /// <summary>
        /// Both lists start empty rather than null, so callers can add or enumerate straight away.
        /// </summary>
        public RolesAndFunctions()
        {
            Functions = new List<Function>();
            Roles = new List<Role>();
        }

        public List<Function> Functions { get; set; }

        public List<Role> Roles { get; set; }
    }
}
