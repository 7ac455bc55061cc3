/*
 * Holds a mobile's feature switches, almost all booleans that default to false, plus a few
 * nullable or string settings. Every member is virtual, like the rest of MobileDTO's parts.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class MobileFeaturesDTO
    {
        public virtual string HighSpeedNumber { get; set; }
        public virtual bool CallAsAnonymous { get; set; }
        public virtual bool CallWaiting { get; set; }
        public virtual bool CallRoaming { get; set; }
        public virtual bool DataRoaming { get; set; }
        /// <summary>
        /// The roaming options are separate booleans; nothing here stops several being true at
        /// once, so any exclusivity has to be kept by whoever sets them.
        /// </summary>
        public virtual bool DataRoamingNoLimit { get; set; }
        public virtual bool DataRoamingLimitation { get; set; }
        public virtual bool DataRoamingNoOverdraw { get; set; }
        public virtual bool DataRoamingEuNoOverdraw { get; set; }
        public virtual bool DenyPaidSMS { get; set; }
        public virtual bool BlockInternationalCalls { get; set; }
        public virtual bool BlockOutgoingCalls { get; set; }
        public virtual bool BlockInternationalCallsExceptDK { get; set; }
        public virtual bool BlockIncomingCallsWhenRoaming { get; set; }
        public virtual bool BlockMaritimeCalls { get; set; }
        public virtual bool BlockReceiveSMS { get; set; }
        public virtual bool BlockSendSMS { get; set; }
        public virtual bool BlockMMS { get; set; }
        public virtual bool IsHLRCallForwardingEnabled { get; set; }
        /// <summary>
        /// APN and Volte share their names with NetworkOperatorRuleDTO's APNAllowed and
        /// VolteAllowed.
        /// </summary>
        public virtual bool APN { get; set; }
        public virtual bool DenyData { get; set; }
        /// <summary>
        /// SpeedDrop and CallLimit are nullable ints, so null stands apart from 0.
        /// </summary>
        public virtual int? SpeedDrop { get; set; }
        public virtual VoicemailType VoicemailType { get; set; }
        public virtual bool IsDataOnly { get; set; }
        /// <summary>
        /// Three-state: null, true or false.
        /// </summary>
        public virtual bool? OverridePricePlan { get; set; }
        public virtual bool ListedNumber { get; set; }
        public virtual string IPNumber { get; set; }
        public virtual int? CallLimit { get; set; }
        public virtual bool Suspended { get; set; }
        public virtual bool FixnetToMobileAreInternal { get; set; }
        public virtual bool Volte { get; set; }
        public virtual bool CallLimitMail { get; set; }
        public virtual bool AllowSmartwatch { get; set; }
        public virtual bool DebugSmartwatch { get; set; }
        public virtual bool DisableAutoUpdate { get; set; }
    }
}
