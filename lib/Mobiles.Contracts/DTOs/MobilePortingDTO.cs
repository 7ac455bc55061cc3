/*
 * Holds porting data: a required PortDate with a confirmation flag, optional export dates and
 * operator, a donor ICC, and a list of PortingStatusDTO entries, each of which carries its own
 * DonorICC as well.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class MobilePortingDTO
    {
        public virtual DateTime PortDate { get; set; }
        public virtual bool PortDateConfirmed { get; set; }
        public virtual DateTime? ExportTransDate { get; set; }
        public virtual DateTime? ExportConfirmedDate { get; set; }
        public virtual string ExportOperator { get; set; }
        public virtual string DonorICC { get; set; }
        public virtual List<PortingStatusDTO> Statuses { get; set; }
    }
}
