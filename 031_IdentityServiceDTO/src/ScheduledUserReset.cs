using System;
using System.Collections.Generic;

namespace IdentityService.DTO
{
    /// <summary>
    /// A batch of user resets that should all be processed on ScheduledDate.
    /// </summary>
    public class ScheduledUserReset
    {
        /// <summary>
        /// The details for the user resets
        /// </summary>
        public List<UserResetDetails> UserResetDetails { get; set; }

        /// <summary>
        /// The Date when the resets should get processed
        /// </summary>
        public DateTime ScheduledDate { get; set; }
    }
}
