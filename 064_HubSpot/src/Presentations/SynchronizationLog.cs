using System;
using System.ComponentModel.DataAnnotations;
using WpfControls.Layout;

namespace HubSpot.Presentations
{
    /// <summary>
    /// Grid row for one contact synchronisation run of a company, mapped from
    /// SynchronizationLogDTO.
    /// </summary>
    public class SynchronizationLog
    {
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState { get; set; }

        public int Id { get; set; }
        public int CompanyId { get; set; }
        public int CreatedAmount { get; set; }
        public int UpdatedAmount { get; set; }
        public int DeletedAmount { get; set; }
        public DateTime Created { get; set; }
    }
}
