/*
 * Describes one stock transaction for a product: who and where, the product's total units, average
 * price and warehouse value, and the units and value the transaction changed.
 */
using System;
using System.Collections.Generic;
using Warehouse.Contracts.Enums;
using Warehouse.Core.Mappers;

namespace Warehouse.Contracts.DTO
{
    public class StorageMovementDTO
    {
        public int TransactorID { get; set; }
        public string TransactorName { get; set; }
        public int WlOperatorID { get; set; }
        public string WlName { get; set; }

        public int ProductID { get; set; }
        public string Product { get; set; }
        public int TotalUnits { get; set; }
        public decimal AveragePrice { get; set; }
        public decimal WarehouseValue { get; set; }

        public DateTime TransactionDate { get; set; }

        /// <summary>
        /// TransactionType and SourceType have no 0 member, so both read as an unnamed 0 until set.
        /// </summary>
        public TransactionType TransactionType { get; set; }

        public int AffectedUnits { get; set; }
        public decimal LineValue { get; set; }

        public int SourceID { get; set; }
        public string TransactionUser { get; set; }

        public int LocationID { get; set; }
        public string Location { get; set; }
        public SourceType SourceType { get; set; }

        public int TransactionID { get; set; }
        public string SourceUrl { get; set; }
        /// <summary>
        /// Per-unique-id details use StorageMovementDetailDTO from Warehouse.Core.Mappers, which is
        /// why that namespace is imported.
        /// </summary>
        public List<StorageMovementDetailDTO> Details { get; set; }
    }
}
