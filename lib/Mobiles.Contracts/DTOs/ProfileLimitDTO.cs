/*
 * Carries one profile limit: a group service code id, an action type id and a nullable Closed
 * time.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class ProfileLimitDTO
    {

        public virtual int GroupServiceCodeID { get; set; }
        public virtual int ActionTypeID { get; set; }
        /// <summary>
        /// Null means no closing time is set.
        /// </summary>
        public virtual DateTime? Closed { get; set; }
    }
}
