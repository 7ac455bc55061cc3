/*
 * Wraps RangeDTO records with a More flag and Number and Size integers; Ranges is null until
 * assigned.
 */
using System.Collections.Generic;

namespace BackendService.OCH.Contracts.DTO.NumberPlan
{
    public class RangeResultDTO
    {
        public bool More { get; set; }
        public int Number { get; set; }
        public int Size { get; set; }
        public IEnumerable<RangeDTO> Ranges { get; set; }
    }
}
