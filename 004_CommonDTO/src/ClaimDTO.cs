/*
 * Holds one claim as three strings: subject, type and value.
 */
using System;

namespace CommonDTO
{
    public class ClaimDTO
    {
        public string Subject { get; set; }
        public string Type { get; set; }
        public string Value { get; set; }
    }
}
