/*
 * Records a stock count of a product at a location: found, lost, deviation and newly found counts,
 * who created and committed it, and its lines.
 */
using System;
using System.Collections.Generic;
using Warehouse.Contracts.Enums;

namespace Warehouse.Contracts.DTO
{
    public class WareTallyDTO
    {
        public int ID { get; set; }
        public TallyReason TallyReason { get; set; }
        public int ProductID { get; set; }
        public int LocationID { get; set; }
        public string Comment { get; set; }
        public int Found { get; set; }
        public int Lost { get; set; }
        public int Deviation { get; set; }
        public int NewlyFound { get; set; }
        public string CreatedUser { get; set; }
        public DateTime Created { get; set; }
        public string CommittedByUser { get; set; }
        /// <summary>
        /// Nullable and null while no commit date is set; CommittedByUser likewise starts null.
        /// </summary>
        public DateTime? CommitDate { get; set; }
        public int WloperatorId { get; set; }
        public bool Acknowledged { get; set; }

        public List<WareTallyLineDTO> WareTallyLines { get; set; }
    }
}
