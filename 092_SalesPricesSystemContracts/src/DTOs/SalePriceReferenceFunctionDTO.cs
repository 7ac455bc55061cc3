/*
 * Links a reference ID to an identity function number held as a plain int, with creation and
 * last-edit audit fields.
 */
using System;

namespace SalesPricesSystem.Contracts.DTOs
{
    public class SalePriceReferenceFunctionDTO
    {
        public int Id { get; set; }
        public int ReferenceId { get; set; }
        public int IdentityFunction { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
