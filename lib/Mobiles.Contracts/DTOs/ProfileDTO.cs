/*
 * Describes a profile with an Id, a Name, a ProfileType, a nullable Closed date and a list of
 * ProfileLimitDTO limits.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class ProfileDTO
    {

        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
        public virtual ProfileType Type { get; set; }
        public virtual DateTime? Closed { get; set; }
        public virtual List<ProfileLimitDTO> Limits { get; set; }
    }
}
