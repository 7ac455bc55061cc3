/*
 * Records one porting status: its PortingType and NPStatus, request and confirm dates, From and To
 * strings, a donor ICC, a message and an optional TaskId. RejectCode is a plain int that defaults
 * to 0, and Updated is a required date.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class PortingStatusDTO
    {
        public virtual int RejectCode { get; set; }
        public virtual DateTime? RequestDate { get; set; }
        public virtual DateTime? ConfirmDate { get; set; }
        public virtual PortingType PortingType { get; set; }
        public virtual NPStatus Status { get; set; }
        public virtual string From { get; set; }
        public virtual string To { get; set; }
        public virtual string DonorICC { get; set; }
        public virtual string Message { get; set; }
        public virtual int Id { get; set; }
        public virtual DateTime Updated { get; set; }
        public virtual int? TaskId { get; set; }
    }
}
