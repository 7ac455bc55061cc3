/*
 * Describes a storage location with an Inactive flag; DeactivationDate is nullable and stays null
 * while none is set.
 */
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
    }
}
