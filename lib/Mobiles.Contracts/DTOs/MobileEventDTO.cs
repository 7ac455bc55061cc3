/*
 * Describes one event of a mobile: its type and status, an ExecutionDate, a nullable HandledDate,
 * an Attempts counter, an optional TaskId and a free-form DataBlob string. MobileId holds the
 * mobile as an int id, not as a reference.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class MobileEventDTO
    {

        public virtual int Id { get; set; }
        public virtual int MobileId { get; set; }
        public virtual MobileEventStatus Status { get; set; }
        public virtual int? TaskId { get; set; }
        public virtual string Note { get; set; }
        public virtual DateTime ExecutionDate { get; set; }
        public virtual DateTime? HandledDate { get; set; }
        public virtual int Attempts { get; set; }
        public virtual MobileEventType EventType { get; set; }
        public virtual string ScheduledBy { get; set; }
        public virtual DateTime Created { get; set; }
        public virtual string DataBlob { get; set; }
        public virtual bool RatingLockSkip { get; set; }
    }
}
