/*
 * Aggregates a company's core settings with nested DTOs for delivery, invoicing, contact,
 * integration, PBX, notes and server, so one object can carry the whole company graph. The type
 * only holds data, so whoever fills it decides which nested parts are populated. Most flags are
 * nullable bools, which gives three states: true, false and unset. A few value-type fields are not
 * nullable and read as 0 or false when left unset.
 */
using System;

namespace CompanyService.Contracts.DTOs
{
    public class CompanyDTO
    {
        public int Id { get; set; }
        /// <summary>
        /// Non-nullable, so an unset white-label operator reads as 0 rather than null.
        /// </summary>
        public int WLOperatorID { get; set; }
        public string Name { get; set; }
        public int? SalesPersonID { get; set; }
        public bool? DowngradeMobiles { get; set; }
        public bool? FixnetMobileFree { get; set; }
        public bool? Review { get; set; }
        public DateTime? ReviewDate { get; set; }
        public bool? ValidateAddress { get; set; }
        /// <summary>
        /// IsActive and NameLookup are plain bools, unlike most flags here, so they can never be
        /// unset.
        /// </summary>
        public bool IsActive { get; set; }
        public bool? NoOutgoing { get; set; }
        /// <summary>
        /// CallLimit, NumberOfLines, CompanyType and RecordingLifetimeID default to 0 when unset.
        /// </summary>
        public int CallLimit { get; set; }
        public int NumberOfLines { get; set; }
        public int? ServerId { get; set; }
        public int CompanyType { get; set; }
        public bool NameLookup { get; set; }
        public bool? NoPickupFkeys { get; set; }
        public DateTime? Closed { get; set; }
        public int? BServer { get; set; }
        public bool? HasChanges { get; set; }
        public int? AsteriskCompany { get; set; }
        public string RecordingPassword { get; set; }
        public bool? IsMigrated { get; set; }
        public bool? NoEmailInfo { get; set; }
        public int? DefaultDepartmentID { get; set; }
        public bool? SendUsageWarningEmail { get; set; }
        public string ExternalCompanyId { get; set; }
        public bool? NoSubscriptionUpdatesEmails { get; set; }
        public bool? NoServiceCalls { get; set; }
        public int? ParentCompany { get; set; }
        public DateTime? LastConfigChange { get; set; }
        public int? CompanyGroupID { get; set; }
        public int? CompanyChainID { get; set; }
        public bool? ShowIncomingNumbersInStatistics { get; set; }
        public DateTime? OpstartEndDate { get; set; }
        public int RecordingLifetimeID { get; set; }
        /// <summary>
        /// EnableDirectedMobilePickup and TouchRecordingPolicyID also exist on CompanyPBXDTO, and
        /// nothing in either class keeps the two copies in sync.
        /// </summary>
        public bool? EnableDirectedMobilePickup { get; set; }
        public int? FOPstyleId { get; set; }
        public int? TouchRecordingPolicyID { get; set; }
        public int? CoSalespersonID { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }

        /// <summary>
        /// Navigation properties are virtual, so a derived type can override them. Any of them may
        /// be null when only the flat fields were filled.
        /// </summary>
        public virtual CompanyDeliveryDTO Delivery { get; set; }
        public virtual CompanyInvoicingDTO Invoicing { get; set; }
        public virtual CompanyContactDTO Contact { get; set; }
        public virtual CompanyIntegrationDTO Integration { get; set; }
        public virtual CompanyPBXDTO PBX { get; set; }
        public virtual CompanyNoteDTO Notes { get; set; }
        /// <summary>
        /// ServerId and Server are independent properties, so a caller changing one must update the
        /// other.
        /// </summary>
        public virtual ServerDTO Server { get; set; }
    }
}
