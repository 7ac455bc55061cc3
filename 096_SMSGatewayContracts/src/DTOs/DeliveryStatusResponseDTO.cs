/*
 * Groups the per-message delivery statuses for one batch, plus separate counts of succeeded,
 * in-process and failed messages. The counts are plain properties and are not computed from the
 * list.
 */
using System;
using System.Collections.Generic;

namespace SMSGateway.Contracts.DTOs
{
    public class DeliveryStatusResponseDTO
    {
        public List<SMSDeliveryStatusDTO> smsDeliveryStausList { get; set; }
        public int SuccessStatusAmount { get; set; }
        public int InProcess { get; set; }
        public int FailedStatusAmount { get; set; }
        public Guid BatchID { get; set; }
    }
}
