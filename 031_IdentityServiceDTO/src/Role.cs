/*
 * Role with a nullable ID, a name, a description, a Permission flag and the integer IDs of its
 * functions.
 */
using System.Collections.Generic;

namespace IdentityService.DTO
{
    public class Role
    {
        public int? ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool Permission { get; set; }
        public ICollection<int> RoleFunctions { get; set; }
    }
}
