using System;
using System.Collections.Generic;

namespace jalvano
{
    /// <summary>
    /// A lead of the follow-up list; its ID is the company the lead belongs to.
    /// </summary>
    public class LeadDTO
    {
        public int ID { get; set; }
    }

    /// <summary>
    /// What the follow-up screen sends with an action on the selected leads: the leads and the
    /// follow-up task to make for them (from a template, or from the name and description given).
    /// </summary>
    internal class LeadsChangeDTO
    {
        public List<LeadDTO> Leads { get; set; }

        public DateTime ReminderDate { get; set; }

        public bool UseTemplate { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public TaskPriorityState Priority { get; set; }

        public string Note { get; set; }

        public int EmployeeID { get; set; }
    }
}
