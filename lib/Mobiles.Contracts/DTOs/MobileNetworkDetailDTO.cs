/*
 * Holds a list of NetworkServiceDTO entries, each with string values.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class MobileNetworkDetailDTO
    {

        public virtual List<NetworkServiceDTO> Services { get; set; }
    }
}
