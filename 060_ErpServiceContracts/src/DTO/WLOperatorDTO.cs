/*
 * Describes an operator with its company link, nullable invoicing and accounting ids, and nested
 * subscription and company lists.
 */
using System;
using System.Collections.Generic;

namespace ErpService.Contracts.DTO
{
    public class WLOperatorDTO
    {
        public int ID { get; set; }
        public int CompanyID { get; set; }
        public String Name { get; set; }
        public Int32? InvoiceCompanyID { get; set; }
        public Int32? InvoiceCompanyProductID { get; set; }
        public Int32? AccountingEmployeeID { get; set; }
        public Boolean? UseInfosec { get; set; }
        /// <summary>
        /// Both lists stay null unless assigned, so readers must handle a missing list.
        /// </summary>
        public List<WLSubscriptionDTO> Subscriptions { get; set; }
        public List<CompanyDTO> Companies { get; set; }
    }
}
