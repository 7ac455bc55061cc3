/*
 * Groups an order's number, telephone number and dates with the TransactionExDTO records under it.
 * It has no constructor, so Transactions stays null until assigned.
 */
using System;
using System.Collections.Generic;

namespace BackendService.OCH.Contracts.DTO.Flow
{
    public class OrderDTO
    {
        public string OriginatingOrderNumber { get; set; }
        public string TelephoneNumber { get; set; }
        public DateTime PointOfNoReturnDate { get; set; }
        public DateTime SessionStartDate { get; set; }
        public DateTime SessionEndDate { get; set; }
        public long ChildId { get; set; }
        public bool ChildActive { get; set; }

        public IEnumerable<TransactionExDTO> Transactions { get; set; }
    }
}
