/*
 * Describes one Graph subscription for a company, with its notification URL, client state and
 * expiry date, and the list of employee entries attached to it.
 */
using System;
using System.Collections.Generic;

namespace TeamsPresence.Contracts.DTOs
{
    public class GraphSubscriptionDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public string GraphId { get; set; }
        public string ClientState { get; set; }
        public string NotificationUrl { get; set; }
        public DateTime ExpireDate { get; set; }
        public DateTime Created { get; set; }
        /// <summary>
        /// Null unless assigned, since nothing here creates the list.
        /// </summary>
        public List<GraphSubscriptionEmployeeDTO> GraphSubscriptionEmployees { get; set; }
    }
}
