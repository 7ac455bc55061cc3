/*
 * Holds one raw row as read from an import file. ImportLogId ties it to its import and Line places
 * it there. Most columns stay strings, while prices, VAT, client number and dates are typed, and
 * EndDate and LastEdit may be null.
 */
using System;
using System.Data.Common;
using CashReseller.Contracts.DTOs;

namespace CashReseller.Contracts.DTOs
{
    public class Imported_Hi3GDTO
    {

        public Int32 Id { get; set; }
        public Int32 WlOperatorId { get; set; }
        public Int32 ImportLogId { get; set; }
        public Int32 Line { get; set; }
        public String ProductType { get; set; }
        public Int64 ClientNumber { get; set; }
        public String ClientName { get; set; }
        public String InvoiceNumber { get; set; }
        public String Msisdn { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public String InvoiceText { get; set; }
        public String InvoiceTextExplaination { get; set; }
        public Decimal PriceExVat { get; set; }
        public Decimal Vat { get; set; }
        /// <summary>
        /// Usage and FreeUnits are text here, whereas NormalizedDTO.Usage is an Int32, so any
        /// conversion happens outside this class.
        /// </summary>
        public String Usage { get; set; }
        public String FreeUnits { get; set; }
        public String CallTo { get; set; }
        public String UsageText { get; set; }
        public Decimal UnitPrice { get; set; }
        public String Username { get; set; }
        public DateTime? LastEdit { get; set; }
        public String LastEditUser { get; set; }
    }
}
