/*
 * Holds a public IP address as text in IpAddress and also as four ints, IP1 to IP4.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class PublicMobileIpAddressDTO
    {

        public virtual int Id { get; set; }
        public virtual string IpAddress { get; set; }
        /// <summary>
        /// Nothing in this class derives these from IpAddress.
        /// </summary>
        public virtual int IP1 { get; set; }
        public virtual int IP2 { get; set; }
        public virtual int IP3 { get; set; }
        public virtual int IP4 { get; set; }
    }
}
