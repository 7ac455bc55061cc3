/*
 * Describes a smartwatch tied to a mobile by MobileId, with its own ICC and MSISDN and nullable
 * Created, Activated and Deactivated dates. MobileDTO.SmartWatch holds at most one.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class MobileSmartWatchDTO
    {

        public virtual int Id { get; set; }
        public virtual DateTime? Deactivated { get; set; }
        public virtual int MobileId { get; set; }
        public virtual string ICC { get; set; }
        public virtual string MSISDN { get; set; }
        public virtual DateTime? Created { get; set; }
        public virtual DateTime? Activated { get; set; }
    }
}
