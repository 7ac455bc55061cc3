/*
 * Summarizes one batch send with success and failure totals and per-message responses.
 */
using System;
using System.Collections.Generic;

namespace SMSGateway.Contracts.DTOs
{
    public class TotalResponseDTO
    {
        public int TotalSuccess { get; set; }
        public int TotalFailed { get; set; }
        public Guid BatchID { get; set; }
        /// <summary>
        /// This is a public field, not a property. It starts as an empty list, so it is non-null
        /// after construction.
        /// </summary>
        public List<SMSResponseDTO> smsResponeList = new List<SMSResponseDTO>();
    }
}
