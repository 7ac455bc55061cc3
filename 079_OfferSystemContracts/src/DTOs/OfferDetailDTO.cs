/*
 * Holds the same offer fields as OfferDTO plus SalesManId and the offer's content: product lines,
 * templates, text lines and contract information. It does not inherit from OfferDTO, so a field
 * added to one class must be added to the other by hand. Its totals sit beside the product lines,
 * and nothing in this class keeps them in step.
 */
using System;
using System.Collections.Generic;

namespace OfferSystem.Contracts.DTOs
{
    public class OfferDetailDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int CompanyId { get; set; }
        public int SalesManId { get; set; }
        public string CompanyName { get; set; }
        public int OrderId { get; set; }
        public int OfferStatusId { get; set; }
        public string OfferStatus { get; set; }
        public int OfferTypeId { get; set; }
        public string OfferType { get; set; }
        public int FileId { get; set; }
        public string FileName { get; set; }
        public bool ShowPrices { get; set; }
        public decimal Total { get; set; }
        public decimal MonthlyTotal { get; set; }
        public bool IsLocked { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
        /// <summary>
        /// Each list stays null until assigned, so callers must check before iterating. Each line
        /// type carries its own Position value.
        /// </summary>
        public List<OfferProductLineDTO> ProductLines { get; set; }
        public List<OfferTemplateDTO> Templates { get; set; }
        public List<OfferTextLineDTO> TextLines { get; set; }
        public OfferContractInformationDTO ContractInformation { get; set; }
    }
}
