/*
 * Pairs a mobile with the integer code of its rejection.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class RejectExportDTO
    {
        public MobileDTO Mobile { get; set; }
        public int RejectCode { get; set; }
    }
}
