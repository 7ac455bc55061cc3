/*
 * Holds one speed stop entry: its TDCSOCId, a name and a rate stored as a long.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class SpeedStopDTO
    {

        public virtual int TDCSOCId { get; set; }
        public virtual string Name { get; set; }
        public virtual long Rate { get; set; }
    }
}
