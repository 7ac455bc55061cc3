/*
 * Carries a MobileDTO together with an int reason code and an optional new porting date.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class AcceptExportDTO
    {
        public MobileDTO Mobile { get; set; }
        public int MoveReasonCode { get; set; }
        public DateTime? NewPortingDate { get; set; }
    }
}
