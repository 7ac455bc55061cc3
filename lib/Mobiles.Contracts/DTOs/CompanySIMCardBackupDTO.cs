/*
 * Pairs an ICC number string with a company held as a plain int id.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class CompanySIMCardBackupDTO
    {

        public virtual string ICCNumber { get; set; }
        public virtual int Company { get; set; }
    }
}
