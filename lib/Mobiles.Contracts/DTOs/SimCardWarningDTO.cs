/*
 * Holds one SIM card warning record: a card type and network, a warning amount, the e-mail address
 * to warn, whether the warning was sent, a WLOperatorId, and who created and last edited it, with
 * when.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class SimCardWarningDTO
    {
        public virtual int Id { get; set; }
        public virtual SimCardType SimCardType { get; set; }
        public virtual NetworkOperator NetworkOperator { get; set; }
        public virtual int WarningAmount { get; set; }
        public virtual string Email { get; set; }
        public virtual DateTime Created { get; set; }
        public virtual string CreatedUser { get; set; }
        public virtual DateTime LastEdit { get; set; }
        public virtual string LastEditUser { get; set; }
        public virtual bool WarningSent { get; set; }
        public virtual int WLOperatorId { get; set; }
    }
}
