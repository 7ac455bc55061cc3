/*
 * Describes one phone number with its category and an optional primary flag.
 */
using GoogleIntegration.Contracts.Enums;
using System;

namespace GoogleIntegration.Contracts.DTOs
{
    public class PhoneNumberDTO
    {
        public virtual bool? Primary { get; set; }

        /// <summary>
        /// Defaults to Unknown, the enum's first member, until set.
        /// </summary>
        public virtual PhoneNumberType Type { get; set; }

        public virtual string Number { get; set; }
    }
}
