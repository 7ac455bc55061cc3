/*
 * Pairs a NetworkOperator with two permission flags, APNAllowed and VolteAllowed.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class NetworkOperatorRuleDTO
    {

        public virtual NetworkOperator NetworkOperator { get; set; }
        public virtual bool APNAllowed { get; set; }
        public virtual bool VolteAllowed { get; set; }
    }
}
