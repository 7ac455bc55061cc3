/*
 * Plain data holder for an app's client credentials and audit fields, tied to a WL operator by
 * number, with no behavior.
 */
using System;

namespace HubSpotIntegration.Contracts.DTOs
{
    public class AppDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        /// <summary>
        /// AppId is a separate number from the row key Id.
        /// </summary>
        public int AppId { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
