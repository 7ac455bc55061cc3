using System;
using System.ComponentModel.DataAnnotations;
using HubSpotIntegration.Contracts.Enums;
using WpfControls.Layout;

namespace HubSpot.Presentations
{
    /// <summary>
    /// One address of an app, one row per UrlType, mapped to and from AppUrlDTO. ObjectState tells
    /// the save whether to create (Inserted) or update the row.
    /// </summary>
    public class AppUrl
    {
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState { get; set; }

        public int Id { get; set; }
        public int AppId { get; set; }
        public string Url { get; set; }
        public UrlType Type { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
