/*
 * Bundles int-to-name lookups, with References holding one inner map per outer key; each
 * dictionary stays null until assigned.
 */
using System.Collections.Generic;

namespace SalesPricesSystem.Contracts.DTOs
{
    public class SupportDataDTO
    {
        public Dictionary<int, string> Companies { get; set; }
        public Dictionary<int, string> CompanyGroups { get; set; }
        public Dictionary<int, string> ReferenceTables { get; set; }
        public Dictionary<int, Dictionary<int, string>> References { get; set; }
    }
}
