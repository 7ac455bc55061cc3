/*
 * Wraps PortabilityDTO records with a More flag and Number and Size integers, shaped like
 * RangeResultDTO.
 */
using System.Collections.Generic;

namespace BackendService.OCH.Contracts.DTO.NumberPlan
{
    public class PortabilityResultDTO
    {
        public bool More { get; set; }
        public int Number { get; set; }
        public int Size { get; set; }
        public IEnumerable<PortabilityDTO> Portabilities { get; set; }
    }
}
