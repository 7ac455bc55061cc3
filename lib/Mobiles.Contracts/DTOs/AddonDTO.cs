/*
 * Describes an add-on: its id, name, decimal Rate and SetupFee, a nullable Closed flag, and a list
 * of NetworkOperator values.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class AddonDTO
    {

        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
        public virtual decimal Rate { get; set; }
        public virtual decimal SetupFee { get; set; }
        public virtual bool? Closed { get; set; }
        public virtual List<NetworkOperator> PossibleNetworkOperators { get; set; }
    }
}
