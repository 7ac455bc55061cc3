/*
 * Records one usage limit entry for a GroupServiceCodeID: the limit, the usage against it, both as
 * long, and a source text.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class UsageLimitationHistoryDTO
    {

        public virtual int GroupServiceCodeID { get; set; }
        public virtual long Limit { get; set; }
        public virtual long Usage { get; set; }
        public virtual string Source { get; set; }
    }
}
