/*
 * Describes a SIM card by its ICC, its SimCardType and its PIN and PUK codes.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class SimCardDTO
    {

        public virtual int Id { get; set; }
        public virtual string ICC { get; set; }
        public virtual SimCardType Type { get; set; }
        /// <summary>
        /// ESimCard links to a separate ESimCardDTO.
        /// </summary>
        public virtual ESimCardDTO ESimCard { get; set; }
        /// <summary>
        /// Codes are strings, so leading zeros are kept.
        /// </summary>
        public virtual string PIN1 { get; set; }
        public virtual string PUK1 { get; set; }
        public virtual string PIN2 { get; set; }
        public virtual string PUK2 { get; set; }
    }
}
