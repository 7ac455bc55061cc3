/*
 * Describes moving mobiles to a new company and operator: an optional PortDate and Order, a
 * required Task id and three flags. Mobiles is a dictionary keyed by int, so each key can appear
 * only once.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class MoveMobileDTO
    {

        public virtual int NewCompany { get; set; }
        public virtual int NewWLOperator { get; set; }
        public virtual DateTime? PortDate { get; set; }
        public virtual bool MoveInvoiceCompany { get; set; }
        public virtual bool RemoveAddons { get; set; }
        public virtual bool DefaultAddon { get; set; }
        public virtual int Task { get; set; }
        public virtual int? Order { get; set; }
        public virtual Dictionary<int, string> Mobiles { get; set; }
    }
}
