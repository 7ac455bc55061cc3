/*
 * Links one rule, by RuleID, to an email forward by EmailForwardID, with a Disabled flag, a rule
 * description and nullable audit fields.
 */
using System;

namespace ErpService.Contracts.DTO
{
    public class EmailForward_RuleDTO
    {
        public int ID { get; set; }
        public int EmailForwardID { get; set; }
        public int RuleID { get; set; }
        /// <summary>
        /// Defaults to false, so a new link counts as enabled until set.
        /// </summary>
        public bool Disabled { get; set; }
        public Nullable<DateTime> Lastedit { get; set; }
        public string LasteditUser { get; set; }
        public Nullable<DateTime> Created { get; set; }
        public string CreatedUser { get; set; }
        public string RuleDescription { get; set; }
    }
}
