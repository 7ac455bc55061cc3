/*
 * Plain data holder recording that a connection on a machine joined a named group, and when.
 */
using System;

namespace SelnoNex.Contracts.DTOs
{
    public class GroupMembershipDTO
    {
        public string ConnectionId { get; set; }
        public string MachineName { get; set; }
        public string GroupName { get; set; }
        public DateTime Joined { get; set; }
    }
}
