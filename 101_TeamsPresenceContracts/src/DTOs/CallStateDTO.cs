/*
 * Carries one call-state record for an employee, with the channel state held as the State enum and
 * a creation time.
 */
using System;
using TeamsPresence.Contracts.Enums;

namespace TeamsPresence.Contracts.DTOs
{
    public class CallStateDTO
    {
        public int Id { get; set; }
        public string UniqueId { get; set; }
        public int EmployeeId { get; set; }
        public State ChannelState { get; set; }
        public DateTime Created { get; set; }
    }
}
