/*
 * Records one raw queue event: server, company, queue extension, time, chain id, agent, action and
 * five untyped string parameters, Param1 to Param5. Extension is a decimal, as in QueueDTO.
 */
using System;

namespace Statistics.Contracts.DTOs
{
    public class QueueStatDTO
    {
        public int Id { get; set; }
        public int ServerId { get; set; }
        public int Company { get; set; }
        public decimal Extension { get; set; }
        public DateTime EventDate { get; set; }
        public string ChainId { get; set; }
        public string Agent { get; set; }
        public string Action { get; set; }
        public string Param1 { get; set; }
        public string Param2 { get; set; }
        public string Param3 { get; set; }
        public string Param4 { get; set; }
        public string Param5 { get; set; }
    }
}
