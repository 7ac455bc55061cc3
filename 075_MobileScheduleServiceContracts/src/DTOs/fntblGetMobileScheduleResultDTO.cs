/*
 * Holds one result row: a nullable Id plus Mobile and OutgoingMobile strings.
 */
using System;

namespace MobileScheduleService.Contracts.DTOs
{
    public class fntblGetMobileScheduleResultDTO
    {
        public Nullable<int> Id { get; set; }

        public string Mobile { get; set; }

        public string OutgoingMobile { get; set; }
    }
}
