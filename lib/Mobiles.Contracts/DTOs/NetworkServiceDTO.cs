/*
 * Holds a service with a string Id, a list of string Values and an optional int TypeId.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class NetworkServiceDTO
    {

        public virtual string Id { get; set; }
        public virtual List<string> Values { get; set; }
        public virtual int? TypeId { get; set; }
    }
}
