/*
 * One lookup attempt: its source and date, the questions asked (CVR, CVRP, two phones, name), and
 * the LookupResultDTO it produced.
 */
using System;

namespace MarketingService.Contracts.DTOs
{
    public class LookupSubjectDTO
    {
        public int ID { get; set; }

        public string LookupSource { get; set; }

        public int SubjectID { get; set; }

        public DateTime LookupDate { get; set; }

        /// <summary>
        /// Nullable, so a lookup can be left with neither found nor not-found set.
        /// </summary>
        public bool? SubjectFound { get; set; }

        public virtual LookupResultDTO Result { get; set; }

        public int? CVRQuestion { get; set; }

        public string PhoneQuestion1 { get; set; }

        public string PhoneQuestion2 { get; set; }

        public string NameQuestion { get; set; }

        public int? CVRPQuestion { get; set; }
    }
}
