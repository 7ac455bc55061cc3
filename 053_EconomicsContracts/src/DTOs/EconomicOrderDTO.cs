/*
 * Represents an order with header texts, dates, total price, a deletion mark, audit fields and its
 * EconomicOrderLineDTO lines.
 */
using System;
using System.Collections.Generic;

namespace Economics.Contracts.DTOs
{
    public class EconomicOrderDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int CompanyId { get; set; }
        public int Reference { get; set; }
        public int OrderNumber { get; set; }
        public string Heading { get; set; }
        public string TextLine1 { get; set; }
        public string TextLine2 { get; set; }
        /// <summary>
        /// Sent is nullable while OrderDate is not, so an order with no send time holds null here.
        /// </summary>
        public DateTime? Sent { get; set; }
        public DateTime OrderDate { get; set; }
        public decimal TotalPrice { get; set; }
        public bool MarkedAsDeleted { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }

        /// <summary>
        /// Unlike the list on EconomicJobHeaderDTO, Lines has no initializer, so it is null until
        /// assigned.
        /// </summary>
        public List<EconomicOrderLineDTO> Lines { get; set; }


    }
}
