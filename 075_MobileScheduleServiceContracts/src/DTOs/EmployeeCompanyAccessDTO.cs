/*
 * Carries access data for one Id; only Id and Company are non-nullable.
 */
using System;

namespace MobileScheduleService.Contracts.DTOs
{
    public class EmployeeCompanyAccessDTO
    {
        public int Id { get; set; }

        public int Company { get; set; }

        public Nullable<int> EmployeeCompanyId { get; set; }

        public Nullable<int> EmployeeId { get; set; }

        /// <summary>
        /// Null, true and false are three distinct states here.
        /// </summary>
        public Nullable<bool> HasNoAccess { get; set; }
    }
}
