using System.Collections.Generic;

namespace ErpService.Contracts.DTO
{
    /// <summary>
    /// Holds a location's ID and name, a HasChanges flag and the numbers available to it, as
    /// strings.
    /// </summary>
    public class LocationDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public bool HasChanges { get; set; }
        public List<string> AvailableNumbers { get; set; }
    }
}
