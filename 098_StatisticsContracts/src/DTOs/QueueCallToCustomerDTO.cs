/*
 * Records a call to a customer for a company. Both queue extensions are nullable ints, unlike the
 * decimal Extension in QueueDTO.
 */
using System;

namespace Statistics.Contracts.DTOs
{
    public class QueueCallToCustomerDTO
    {
        public int CompanyId { get; set; }
        public int? QueueExtension { get; set; }
        public int? QueueCallbackExtension { get; set; }
        public string NumberCalled { get; set; }
        public DateTime StartTime { get; set; }
    }
}
