/*
 * Describes a reference table by its database name, table name, display name and display columns,
 * plus creation and last-edit audit fields.
 */
using System;

namespace SalesPricesSystem.Contracts.DTOs
{
    public class SalePriceReferenceTableDTO
    {
        public int Id { get; set; }
        public string DatabaseName { get; set; }
        public string TableName { get; set; }
        public string TableDisplayName { get; set; }
        public string TableDisplayColumns { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
