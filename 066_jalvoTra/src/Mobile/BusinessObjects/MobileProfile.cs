/*
 * Holds one profile period for a mobile number. The profile and both dates are nullable, so
 * incomplete rows can be represented and then rejected by validation.
 */
using System;

namespace jalvoTra.Mobile.BusinessObjects
{
    public class MobileProfile
    {
        public int ID { get; set; }

        public int? ProfileID { get; set; }

        public string MSISDN { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }
    }
}
