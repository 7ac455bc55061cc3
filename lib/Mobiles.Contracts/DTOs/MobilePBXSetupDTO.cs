/*
 * Holds a mobile's PBX setup: extensions as strings for go-to, busy, DND, unavailable and DDI
 * cases, a CID, two flags and a nullable Timeout. These extensions are strings, unlike
 * MobileDTO.Extension, which is an int.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class MobilePBXSetupDTO
    {
        public virtual string GoToExtension { get; set; }
        public virtual string BusyExtension { get; set; }
        public virtual string DNDExtension { get; set; }
        public virtual string UnavailExtension { get; set; }
        public virtual string DDIExtension { get; set; }
        public virtual string DDIUnavailExtension { get; set; }
        public virtual bool ShowHiddenNumber { get; set; }
        public virtual bool RingDual { get; set; }
        public virtual string CID { get; set; }
        public virtual int? Timeout { get; set; }
    }
}
