/*
 * Schedule view that nests its phone actions and recurrences as lists rather than linking them by
 * ScheduleId, and leaves out the audit fields.
 */
using EmployeeStateSystem.Contracts.Enums;
using System;
using System.Collections.Generic;

namespace EmployeeStateSystem.Contracts.DTOs
{
    public class ScheduleSimpleDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public int EmployeeId { get; set; }
        public DateTime Started { get; set; }
        public DateTime? Ended { get; set; }
        public int StartStateId { get; set; }
        public string StartDescription { get; set; }
        public EndStrategy EndStrategy { get; set; }
        public int? EndStateId { get; set; }
        public string EndDescription { get; set; }
        /// <summary>
        /// Both lists stay null until assigned; nothing in this type sets them to empty lists.
        /// </summary>
        public List<SchedulePhoneActionSimpleDTO> PhoneActions { get; set; }
        public List<ScheduleRecurrenceSimpleDTO> Recurrences { get; set; }
    }
}
