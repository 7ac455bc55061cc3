/*
 * Describes one email address with its type and an optional primary flag.
 */
using System;

namespace GoogleIntegration.Contracts.DTOs
{
        public class EmailAddressDTO
        {
            /// <summary>
            /// Nullable, so it holds true, false or no value at all.
            /// </summary>
            public virtual bool? Primary { get; set; }
            public virtual string Type { get; set; }
            public virtual string Address { get; set; }
        }
}
