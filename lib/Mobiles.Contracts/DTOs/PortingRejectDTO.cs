/*
 * Pairs an int Code with a Text string.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class PortingRejectDTO
    {

        public virtual int Code { get; set; }
        public virtual string Text { get; set; }
    }
}
