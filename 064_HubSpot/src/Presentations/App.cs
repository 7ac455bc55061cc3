using System;
using System.ComponentModel.DataAnnotations;
using WpfControls.Layout;

namespace HubSpot.Presentations
{
    /// <summary>
    /// One operator's integration app as the setup screen edits it, mapped to and from AppDTO.
    /// ObjectState tells the save whether to create (Inserted) or update it.
    /// </summary>
    public class App
    {
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState { get; set; }

        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int AppId { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
