/*
 * Carries the PBX setup values of one mobile, linked by MobileId, as plain settable properties;
 * the extension fields are strings rather than numbers.
 */
using System;

namespace MobileScheduleService.Contracts.DTOs
{
    public class Mobile_PBXSetupDTO
    {
        public int Id { get; set; }

        public int MobileId { get; set; }

        public string GoToExtension { get; set; }

        public string BusyExtension { get; set; }

        public string DNDExtension { get; set; }

        public string UnavailExtension { get; set; }

        public string DDIExtension { get; set; }

        public string DDIUnavailExtension { get; set; }

        public bool ShowHiddenNumber { get; set; }

        public bool RingDual { get; set; }

        public string CID { get; set; }

        /// <summary>
        /// Nullable, so an absent TimeOut is null rather than zero.
        /// </summary>
        public Nullable<int> TimeOut { get; set; }

        public Nullable<System.DateTime> LastEdit { get; set; }

        public string LastEditUser { get; set; }

        public byte[] RowVersion { get; set; }
    }
}
