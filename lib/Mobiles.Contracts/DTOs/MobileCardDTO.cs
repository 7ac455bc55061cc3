/*
 * Describes one card of a mobile: ICC and MSISDN strings, a CardType, invoice text, a linked
 * SimCardDTO and a free-form RelatedTo string. Created, Activated and Closed are all nullable, so
 * a card may have any of them unset.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class MobileCardDTO
    {
        public virtual DateTime? Activated { get; set; }
        public virtual DateTime? Closed { get; set; }
        public virtual string ICC { get; set; }
        public virtual string MSISDN { get; set; }
        public virtual SimCardDTO SimCard { get; set; }
        public virtual CardType Type { get; set; }
        public virtual string InvoiceText { get; set; }
        public virtual int Id { get; set; }
        public virtual DateTime? Created { get; set; }
        public virtual string RelatedTo { get; set; }
    }
}
