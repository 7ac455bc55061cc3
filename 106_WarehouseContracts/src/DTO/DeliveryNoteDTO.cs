/*
 * Describes a delivery note for an order: print state, packing date, type and the lines and
 * details it holds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Warehouse.Contracts.Enums;

namespace Warehouse.Contracts.DTO
{
    public class DeliveryNoteDTO
    {
        /// <summary>
        /// The constructor sets nothing, so Lines and Details are null until assigned, unlike
        /// OrderDTO, which starts its lists empty.
        /// </summary>
        public DeliveryNoteDTO()
        {
         
        }

        public int Id { get; set; }
        public int OrderId { get; set; }
        public bool SentBool { get; set; }
        public DateTime? PackagedDate { get; set; }
        public string LastEditUser { get; set; }
        public DateTime LastEdit { get; set; }
        public int WLOperatorId { get; set; }
        public int LocationId { get; set; }
        public bool Printed { get; set; }
        public int PrintCounter { get; set; }
        /// <summary>
        /// Reads ORDER, the 0 value, on a new instance until set.
        /// </summary>
        public DeliveryNoteType Type { get; set; }
        public bool GeneratedTalderexOrder { get; set; }

        public List<DeliveryLineDTO> Lines { get; set; }
        public List<DeliveryDetailDTO> Details { get; set; }  
    }
}
