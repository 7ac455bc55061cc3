using System;
using Events.Enums;

namespace Events
{
    /// <summary>
    /// Asks the view models to reload the data of CompanyId. Force asks to drop cached data;
    /// FromDate and ToDate carry the program's date range when it has one.
    /// </summary>
    public class RefreshEvent
    {
        public RefreshEvent(bool force, int companyId, RefreshReason reason = RefreshReason.ButtonClicked, DateTime? fromDate = null, DateTime? toDate = null)
        {
            Force = force;
            CompanyId = companyId;
            Reason = reason;
            FromDate = fromDate;
            ToDate = toDate;
        }

        public bool Force { get; }

        public int CompanyId { get; }

        public RefreshReason Reason { get; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }
    }
}
