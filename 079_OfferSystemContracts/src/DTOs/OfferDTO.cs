/*
 * Summarises an offer. It holds ids together with their names for company, status and type, plus
 * the linked file, two price totals, a ShowPrices flag, an IsLocked flag and audit fields.
 */
using System;

namespace OfferSystem.Contracts.DTOs
{
    public class OfferDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int CompanyId { get; set; }
        public string CompanyName { get; set; }
        public int OrderId { get; set; }
        public int OfferStatusId { get; set; }
        public string OfferStatus { get; set; }
        public int OfferTypeId { get; set; }
        public string OfferType { get; set; }
        public int FileId { get; set; }
        public string FileName { get; set; }
        public bool ShowPrices { get; set; }
        /// <summary>
        /// Total and MonthlyTotal are stored values, not computed here, because this class carries
        /// no lines to derive them from.
        /// </summary>
        public decimal Total { get; set; }
        public decimal MonthlyTotal { get; set; }
        public bool IsLocked { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
