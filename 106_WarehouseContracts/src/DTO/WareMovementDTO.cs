/*
 * Moves a number of units of one product from one location to another, with who moved them and
 * when; Details lists unique ids and is null until set.
 */
using System;
using System.Collections.Generic;

namespace Warehouse.Contracts.DTO
{
    public class WareMovementDTO
    {
        public int Id { get; set; }
        public int ProductId { get; set; }
        public int WlOperatorId { get; set; }
        public int Units { get; set; }
        public int FromLocationId { get; set; }
        public int ToLocationId { get; set; }
        public string MovedBy { get; set; }
        public DateTime MovementDate { get; set; }

        public List<WareMovementDetailDTO> Details { get; set; }
    }
}
