/*
 * Mutable record of one URL belonging to an app, tagged with a UrlType, plus creation and
 * last-edit audit fields.
 */
using System;
using HubSpotIntegration.Contracts.Enums;

namespace HubSpotIntegration.Contracts.DTOs
{
    public class AppUrlDTO
    {
        public int Id { get; set; }
        public int AppId { get; set; }
        public string Url { get; set; }
        /// <summary>
        /// Reads as Redirect_URL, the zero value, if never set.
        /// </summary>
        public UrlType Type { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }        
    }
}
