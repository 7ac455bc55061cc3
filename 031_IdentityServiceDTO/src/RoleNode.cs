/*
 * Tree node whose ParentID is null when it has no parent; LinkedID and LinkedNodeType name what it
 * links to, and Roles lists role IDs.
 */
using System.Collections.Generic;

namespace IdentityService.DTO
{
    public class RoleNode
    {
        public int ID { get; set; }
        public int? ParentID { get; set; }
        public string Name { get; set; }
        public int LinkedID { get; set; }
        public int LinkedNodeType { get; set; }
        public List<int> Roles { get; set; }
    }
}
