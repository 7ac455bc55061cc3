/*
 * Plain data carrier for one record: parties, start and end times, status, account code and an
 * attached addon object, with no logic of its own.
 */
using System;

namespace ContractRating.Contracts.DTOs
{
    public class CDRFixnetDTO
    {
        public int ID { get; set; }
        public int Company { get; set; }
        public string From { get; set; }
        public string FromSubscriber { get; set; }
        public string To { get; set; }
        public string ToSubscriber { get; set; }
        /// <summary>
        /// -> Mandatory Arrival time of calls.
        /// </summary>
        public DateTime Starttime { get; set; }
        public DateTime Endtime { get; set; }
        public string Status { get; set; }
        public string Accountcode { get; set; }
        /// <summary>
        /// Held as a string, so its type fixes no set of allowed values.
        /// </summary>
        public string isQueueCallback { get; set; }
        /// <summary>
        /// Stays null until it is assigned.
        /// </summary>
        public CDRAddonDTO CDRAddon { get; set; }


    }
}
