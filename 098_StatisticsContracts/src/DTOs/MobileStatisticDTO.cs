/*
 * Top level of a three-level tree: each entry holds ServiceStatisticDTO items, and these in turn
 * hold MobileCDRDTO rows.
 */
using OpenExcel;
using System.Collections.Generic;

namespace Statistics.Contracts.DTOs
{
    public class MobileStatisticDTO
    {
        [Name("Medarbejder")]
        public virtual string InvoiceText { get; set; }

        public virtual List<ServiceStatisticDTO> Services { get; set; }
    }
}
