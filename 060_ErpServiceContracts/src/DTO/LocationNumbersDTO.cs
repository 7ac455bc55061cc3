/*
 * Combines a list of locations with one overall list of available numbers, held as strings.
 */
using System.Collections.Generic;

namespace ErpService.Contracts.DTO
{
    public class LocationNumbersDTO
    {
        public List<LocationDTO> Locations { get; set; }
        public List<string> AllAvailableNumbers { get; set; }
    }
}
