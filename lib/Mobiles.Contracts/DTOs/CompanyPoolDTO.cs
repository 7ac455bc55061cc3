/*
 * Records a pool's id, a required StartDate and a nullable Closed date, which stays null unless
 * set.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class CompanyPoolDTO
    {

        public virtual int Id { get; set; }
        public virtual DateTime StartDate { get; set; }
        public virtual DateTime? Closed { get; set; }
    }
}
