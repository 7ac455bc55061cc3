using System;

namespace Warehouse.Contracts.DTO
{
    public class LocationDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int WLOperatorId { get; set; }
        public bool Inactive { get; set; }
        public DateTime? DeactivationDate { get; set; }

        // Member names for binding (DisplayMember/ValueMember resolve them to Name/Id, ignoring
        // case). Not properties: the clients read this DTO with case-insensitive System.Text.Json,
        // where a property "name" beside "Name" is a name conflict.
        public const string name = nameof(Name);
        public const string id = nameof(Id);
    }
}
