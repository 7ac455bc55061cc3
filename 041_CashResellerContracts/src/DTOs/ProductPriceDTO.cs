/*
 * Holds one price for a product and communication area at a PriceGroup level. A company and a
 * service code are optional, and StartDate and TombStone are optional dates.
 */
using System;
using System.Data.Common;
using CashReseller.Contracts.DTOs;
using CashReseller.Contracts.Enums;

namespace CashReseller.Contracts.DTOs
{
    public class ProductPriceDTO
    {
        public Int32 ProductPriceId { get; set; }
        public Int32 ProductId { get; set; }
        public Int32 CommunicationAreaId { get; set; }
        public Decimal Price { get; set; }
        public PriceGroup PriceGroup { get; set; }
        public Int32? CompanyId { get; set; }
        public Int32 CompanyGroup { get; set; }
        public Int32 Included { get; set; }
        public Int32? ServiceCodeId { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? TombStone { get; set; }
    }
}
