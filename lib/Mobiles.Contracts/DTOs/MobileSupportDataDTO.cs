/*
 * Bundles lookup data in one object: employees, the company and its pool, profiles, event types,
 * condition setups, emergency numbers, operator rules, orders, public IP addresses and voicemail
 * languages, plus WL-prefixed lists of speed stops, companies and subscriptions.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class MobileSupportDataDTO
    {
        public virtual List<EmployeeDTO> Employees { get; set; }
        public virtual List<SpeedStopDTO> WLSpeedStops { get; set; }
        public virtual List<CompanyDTO> WLCompanies { get; set; }
        public virtual List<SubscriptionDTO> WLSubscriptions { get; set; }
        public virtual List<ProfileDTO> CompanyProfiles { get; set; }
        public virtual List<MobileEventTypesDTO> MobileEventTypes { get; set; }
        /// <summary>
        /// A single CompanyDTO, whereas WLCompanies is a list of the same type.
        /// </summary>
        public virtual CompanyDTO Company { get; set; }
        public virtual CompanyPoolDTO CompanyPool { get; set; }
        public virtual List<ConditionValueSetupDTO> ConditionValueSetup { get; set; }
        public virtual List<EmergencyNumberDTO> EmergencyNumbers { get; set; }
        public virtual List<NetworkOperatorRuleDTO> NetworkOperatorRules { get; set; }
        public virtual List<int> OnlyDataAbbTypes { get; set; }
        public virtual List<OrderDTO> Orders { get; set; }
        public virtual List<PublicMobileIpAddressDTO> PublicMobileIpAddresses { get; set; }
        /// <summary>
        /// Plain strings, the same type as MobileVoicemailDTO.Language.
        /// </summary>
        public virtual List<string> VMLanguage { get; set; }
    }
}
