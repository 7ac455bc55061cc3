/*
 * Ties the number in MSISDN to a profile, given both as ProfileId and as the nested Profile.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class ProfileMobileDTO
    {
        public virtual DateTime StartDate { get; set; }
        /// <summary>
        /// Nullable, so a link can have no end date.
        /// </summary>
        public virtual DateTime? EndDate { get; set; }
        public virtual string MSISDN { get; set; }
        public virtual ProfileDTO Profile { get; set; }
        public virtual int Id { get; set; }
        public virtual int ProfileId { get; set; }
        /// <summary>
        /// Created is separate from StartDate.
        /// </summary>
        public virtual DateTime Created { get; set; }
    }
}
