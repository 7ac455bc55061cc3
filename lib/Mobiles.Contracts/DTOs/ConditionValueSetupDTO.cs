/*
 * Holds four plain strings: a condition property and value, and a target property and value.
 * Nothing here checks them.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class ConditionValueSetupDTO
    {

        public virtual string ConditionProperty { get; set; }
        public virtual string ConditionValue { get; set; }
        public virtual string TargetProperty { get; set; }
        public virtual string TargetValue { get; set; }
    }
}
