/*
 * Holds one imported row once it is tied to a company, product, period and usage type. ImportedId,
 * ImportLogId and Line keep the way back to the raw row and its import.
 */
using System;
using System.Data.Common;
using CashReseller.Contracts.DTOs;
using CashReseller.Contracts.Enums;

namespace CashReseller.Contracts.DTOs
{
    public class NormalizedDTO
    {

        public Int32 Id { get; set; }
        public Int32 ImportedId { get; set; }
        public Int32 Line { get; set; }
        public Int32 ImportLogId { get; set; }
        public Int32 WlOperatorId { get; set; }
        public Int32 CompanyId { get; set; }

        public DateTime Period { get; set; }
        public Int32 ProductId { get; set; }
        public Decimal PriceExVat { get; set; }
        /// <summary>
        /// The price and the raw price are stored separately, so they can differ, and this class
        /// does not derive one from the other.
        /// </summary>
        public Decimal RawPriceExVat { get; set; }
        public Decimal Vat { get; set; }
        public String Msisdn { get; set; }
        public String Username { get; set; }

        public UsageType UsageType { get; set; }
        public Int32 Usage { get; set; }

        /// <summary>
        /// HasErrors and ErrorMessage are set independently, and nothing here keeps them
        /// consistent.
        /// </summary>
        public Boolean HasErrors { get; set; }
        public String ErrorMessage { get; set; }

        public virtual ProductDTO Product { get; set; }

        public virtual CompanyDTO Company { get; set; }
    }
}
