/*
 * Carries an optional closing date, which stays null unless a value is assigned.
 */
using System;

namespace Employees.Dialogs.DialogResults
{
    public class PlanClosingResults
    {
        public DateTime? closingDate { get; set; }
    }
}
