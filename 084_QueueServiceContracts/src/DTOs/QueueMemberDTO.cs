/*
 * Describes a member's place in a queue, with pause state, priority and the time it was added.
 * Queue and member are held as strings, not ids.
 */
using System;
using System.Collections.Generic;

namespace QueueService.Contracts.DTOs
{
    public class QueueMemberDTO
    {
        public int CompanyId { get; set; }
        public string Queue { get; set; }
        public string Member { get; set; }
        public bool Paused { get; set; }
        public int Priority { get; set; }
        public DateTime Added { get; set; }
    }
}
