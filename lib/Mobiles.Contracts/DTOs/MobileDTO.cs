/*
 * Gathers one subscription into a single object graph. It holds scalar settings, nested objects
 * for address, features, invoice, PBX setup, porting, voicemail and smartwatch, and lists of
 * cards, events, profiles, add-ons and logs. Nothing here creates those objects or lists, so any
 * of them may be null.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    /// <summary>
    /// A mobile subscription of a company. The members are virtual: the Mobiles part's
    /// presentation class overrides them to raise change notifications.
    /// </summary>
    public class MobileDTO
    {
        public virtual int Id { get; set; }
        public virtual byte[] RowVersion { get; set; }
        public virtual int Company { get; set; }
        public virtual int Extension { get; set; }
        public virtual string MobileNumber { get; set; }
        public virtual string Name { get; set; }
        /// <summary>
        /// Nullable, unlike Company and Extension, which are plain ints and default to 0 when
        /// unset.
        /// </summary>
        public virtual int? EmployeeId { get; set; }
        public virtual int AbbType { get; set; }
        public virtual string EmailAddress { get; set; }
        public virtual string UserEmail { get; set; }
        public virtual bool PrivatePerson { get; set; }
        public virtual bool DisableUpgrade { get; set; }
        public virtual SMSGatewayAccess SMSGatewayAccess { get; set; }
        public virtual bool SendUsageWarningEmail { get; set; }
        /// <summary>
        /// A single operator per mobile; NetworkOperatorRuleDTO holds the APN and Volte permission
        /// flags for each operator value.
        /// </summary>
        public virtual NetworkOperator NetworkOperator { get; set; }
        public virtual bool HideInCommunicator { get; set; }
        public virtual List<UsageLimitationHistoryDTO> UsageLimitationHistory { get; set; }
        public virtual List<ProfileMobileDTO> Profiles { get; set; }
        public virtual List<ProfileActionLogDTO> ProfileActionLogs { get; set; }
        public virtual List<SubscriptionAddonMobileDTO> SubscriptionAddons { get; set; }
        public virtual List<MobileCardDTO> Cards { get; set; }
        public virtual List<MobileEventDTO> Events { get; set; }
        public virtual AddressDTO Address { get; set; }
        public virtual MobileFeaturesDTO Features { get; set; }
        public virtual MobileInvoiceDTO Invoice { get; set; }
        public virtual MobilePBXSetupDTO PBXSetup { get; set; }
        public virtual MobilePortingDTO Porting { get; set; }
        public virtual MobileVoicemailDTO VoiceMail { get; set; }
        /// <summary>
        /// Created is a required DateTime that reads DateTime.MinValue if never set, while Closed
        /// and LastEdit are nullable.
        /// </summary>
        public virtual DateTime Created { get; set; }
        public virtual string CreatedUser { get; set; }
        public virtual DateTime? Closed { get; set; }
        public virtual DateTime? LastEdit { get; set; }
        public virtual string LastEditUser { get; set; }
        public virtual MobileSmartWatchDTO SmartWatch { get; set; }
    }
}
