/*
 * Carries the full settings of one queue between layers as plain properties with no logic. Most
 * settings are nullable, so null can be told apart from false or zero. A few flags and counters,
 * such as Weight, Autofill, RecordIn and RingInUse, are not nullable and default to false or zero.
 * Audit fields record who created or last edited the queue and when. Favourite state appears both
 * as a flag and as a collection of FavoriteQueueDTO entries.
 */
using System;
using System.Collections.Generic;

namespace QueueService.Contracts.DTOs
{
    public class QueueDTO
    {
        public int ID { get; set; }
        public int Company { get; set; }
        /// <summary>
        /// Extension is decimal here, unlike the int extensions in most other DTOs. QueueHistoryDTO
        /// uses decimal as well.
        /// </summary>
        public decimal Extension { get; set; }
        public string Name { get; set; }
        public string ShowName { get; set; }
        public string UnavailExtension { get; set; }
        public bool? MusicOnHold { get; set; }
        /// <summary>
        /// Strategy is free text. QueueStrategy lists the names ringall through rrordered, but
        /// nothing in this class ties the two together.
        /// </summary>
        public string Strategy { get; set; }
        public bool? AnnouncePosition { get; set; }
        public bool? AnnounceHoldtime { get; set; }
        public int? AnnounceFrequency { get; set; }
        public int? PeriodicFrequency { get; set; }
        public int PeriodicAnnouncementCount { get; set; }
        public int? AgentTimeout { get; set; }
        public int? AgentWrapuptime { get; set; }
        public int Weight { get; set; }
        public bool Autofill { get; set; }
        public bool? ReportHoldtime { get; set; }
        public int? ServiceLevel { get; set; }
        public int? TimeOut { get; set; }
        public bool RecordIn { get; set; }
        public string IVRExtension { get; set; }
        public int? LCREntry { get; set; }
        public string Hangup { get; set; }
        public string AgentHangup { get; set; }
        public int? Callers { get; set; }
        public bool? MobileMonitor { get; set; }
        public bool? NoAnswer { get; set; }
        public bool? ReturnTransfer { get; set; }
        public string PBXUser { get; set; }
        public string CID { get; set; }
        public bool? MobileShowQueueNumber { get; set; }
        public bool? SharedLastCall { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
        public bool? NoShow { get; set; }
        public bool RingInUse { get; set; }
        public string JoinEmptyStr { get; set; }
        public string LeaveEmptyStr { get; set; }
        public string OverflowExtension { get; set; }
        public int? FOP { get; set; }
        public bool? jumpToLastAgent { get; set; }
        public string QueueOptions { get; set; }
        public bool? IgnoreCallForward { get; set; }
        public bool? DisablePeriodicThankYou { get; set; }
        /// <summary>
        /// IsFavourite is separate from FavoriteQueues, and nothing in this class keeps the two in
        /// step.
        /// </summary>
        public bool IsFavourite { get; set; }
        public virtual ICollection<FavoriteQueueDTO> FavoriteQueues { get; set; }

    }
}
