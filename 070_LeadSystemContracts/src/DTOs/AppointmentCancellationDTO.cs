/*
 * Plain data carriers for leads, appointments, campaigns, fields, consultants, employees, tenants
 * and sync logs, made only of auto-properties with no constructors, validation or behaviour.
 * Records point at one another through integer properties such as AppointmentId, LeadId and
 * FieldId rather than object references, and most carry a WLOperatorId. No property has an
 * initializer, so every string and list starts null, every non-nullable int at 0, every DateTime
 * at DateTime.MinValue and every enum at its UNKNOWN member. Readers must therefore tell unset
 * values apart from real ones.
 */
using System;
using System.Collections.Generic;

namespace LeadSystem.Contracts.DTOs
{
    /// <summary>
    /// Canceled and CanceledBy take the place of the Created/CreatedUser audit pair here, and the
    /// type holds no status of its own.
    /// </summary>
    public class AppointmentCancellationDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int AppointmentId { get; set; }
        public string Note { get; set; }
        public DateTime Canceled { get; set; }
        public string CanceledBy { get; set; }
    }
}

namespace LeadSystem.Contracts.DTOs
{
    /// <summary>
    /// Carries only the target AppointmentId and a Note, with no Id, WLOperatorId, time or user, so
    /// none of those values on a cancellation record can come from this request.
    /// </summary>
    public class AppointmentCancelRequestDTO
    {
        public int AppointmentId { get; set; }
        public string Note { get; set; }
    }
}

namespace LeadSystem.Contracts.DTOs
{
    /// <summary>
    /// Repeats every AppointmentDTO property and adds EmployeeName plus the company and contact
    /// properties that LeadDTO also has, under the same names and types. It inherits from neither,
    /// so a property added to AppointmentDTO or LeadDTO must be added here by hand.
    /// </summary>
    public class AppointmentDetailDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int ExternalId { get; set; }
        public Enums.ExternalType ExternalType { get; set; }
        public int LeadId { get; set; }
        public int ExternalLeadId { get; set; }
        public int CampaignId { get; set; }
        /// <summary>
        /// Nullable, so a missing employee reads null here, whereas ConsultantDTO.EmployeeId is a
        /// plain int that reads 0 when unset.
        /// </summary>
        public int? EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public string ConsultantName { get; set; }
        public string ConsultantEmail { get; set; }
        public string ExternalStatus { get; set; }
        /// <summary>
        /// The typed status sits beside the free-text ExternalStatus above, and nothing in this
        /// type keeps the two in step.
        /// </summary>
        public Enums.AppointmentStatus Status { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string CompanyName { get; set; }
        public string StreetName { get; set; }
        public string HouseNumber { get; set; }
        public string Letter { get; set; }
        public string Floor { get; set; }
        public string Door { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string CVR { get; set; }
        public int BranchCode { get; set; }
        public string BranchCodeName { get; set; }
        public string CompanyForm { get; set; }
        public string PhoneNumber { get; set; }
        public string Email { get; set; }
        public string ContactName { get; set; }
        public string WebSite { get; set; }
        public string LeadStatus { get; set; }
        public string CompanyStatus { get; set; }
        /// <summary>
        /// Nullable, so an unknown count (null) stays distinct from a count of 0.
        /// </summary>
        public int? EmployeeAmount { get; set; }
        public DateTime ExternalLastUpdatedTime { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}

namespace LeadSystem.Contracts.DTOs
{
    /// <summary>
    /// The narrower appointment shape: the same properties as AppointmentDetailDTO minus
    /// EmployeeName and the company and contact fields.
    /// </summary>
    public class AppointmentDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int ExternalId { get; set; }
        public Enums.ExternalType ExternalType { get; set; }
        public int LeadId { get; set; }
        public int ExternalLeadId { get; set; }
        public int CampaignId { get; set; }
        public int? EmployeeId { get; set; }
        public string ConsultantName { get; set; }
        public string ConsultantEmail { get; set; }
        public string ExternalStatus { get; set; }
        public Enums.AppointmentStatus Status { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public DateTime ExternalLastUpdatedTime { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}

namespace LeadSystem.Contracts.DTOs
{
    /// <summary>
    /// One row per changed property: Property names it, and OldValue and NewValue hold its values
    /// as strings, so a DateTime or enum change arrives as text in whatever format the filler
    /// chose.
    /// </summary>
    public class AppointmentHistoryDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int AppointmentId { get; set; }
        public string Property { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public Enums.ActionType Action { get; set; }
        public DateTime Changed { get; set; }
        public string ChangedBy { get; set; }
    }
}

namespace LeadSystem.Contracts.DTOs
{
    /// <summary>
    /// AppointmentId and NewAppointmentId are both plain ints, so with nothing set both read 0 and
    /// cannot be told from a real id of 0.
    /// </summary>
    public class AppointmentRescheduleDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int AppointmentId { get; set; }
        public int NewAppointmentId { get; set; }
        public string Note { get; set; }
        public DateTime Rescheduled { get; set; }
        public string RescheduledBy { get; set; }
    }
}

namespace LeadSystem.Contracts.DTOs
{
    /// <summary>
    /// Four int counters and two timestamps, all holding the language defaults 0 and
    /// DateTime.MinValue until assigned.
    /// </summary>
    public class AppointmentSyncLogDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int AppointmentFetched { get; set; }
        public int AppointmentValid { get; set; }
        public int AppointmentCreated { get; set; }
        public int AppointmentUpdated { get; set; }
        public DateTime LastAppointmentUpdated { get; set; }
        public DateTime Created { get; set; }
    }
}

namespace LeadSystem.Contracts.DTOs
{
    /// <summary>
    /// Visible and Active are independent flags, both false unless set.
    /// </summary>
    public class CampaignDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int ExternalId { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; }
        public bool Active { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}

namespace LeadSystem.Contracts.DTOs
{
    /// <summary>
    /// Keyed by an int EmployeeId and a string TenantUserId side by side, with EmployeeId
    /// non-nullable, unlike AppointmentDTO.EmployeeId.
    /// </summary>
    public class ConsultantDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int EmployeeId { get; set; }
        public string EmailAddress { get; set; }
        public string TenantUserId { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}

namespace LeadSystem.Contracts.DTOs
{
    /// <summary>
    /// Unlike the other types, this one has no Id, WLOperatorId or audit fields; EmployeeId and
    /// CompanyId are its only integers.
    /// </summary>
    public class EmployeeDTO
    {
        public int EmployeeId { get; set; }
        public int CompanyId { get; set; }
        public string Name { get; set; }
    }
}

namespace LeadSystem.Contracts.DTOs
{
    public class FieldDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int ExternalId { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}

namespace LeadSystem.Contracts.DTOs
{
    /// <summary>
    /// Same shape as AppointmentHistoryDTO, but keyed by FieldId instead of AppointmentId.
    /// </summary>
    public class FieldHistoryDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int FieldId { get; set; }
        public string Property { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public Enums.ActionType Action { get; set; }
        public DateTime Changed { get; set; }
        public string ChangedBy { get; set; }
    }
}

namespace LeadSystem.Contracts.DTOs
{
    public class LeadDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int ExternalId { get; set; }
        public Enums.ExternalType ExternalType { get; set; }
        public int CampaignId { get; set; }
        public string CompanyName { get; set; }
        public string StreetName { get; set; }
        public string HouseNumber { get; set; }
        public string Letter { get; set; }
        public string Floor { get; set; }
        public string Door { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string CVR { get; set; }
        public int BranchCode { get; set; }
        public string BranchCodeName { get; set; }
        public string CompanyForm { get; set; }
        public string PhoneNumber { get; set; }
        public string Email { get; set; }
        public string ContactName { get; set; }
        public string WebSite { get; set; }
        public string LeadStatus { get; set; }
        public string CompanyStatus { get; set; }
        /// <summary>
        /// Both flags default to false, so an unset lead reads as inactive and not protected.
        /// </summary>
        public bool Active { get; set; }
        public bool AdvertisingProtected { get; set; }
        public int? EmployeeAmount { get; set; }
        /// <summary>
        /// Two independent counters starting at 0; nothing here ties one to the other.
        /// </summary>
        public int ContactAttempts { get; set; }
        public int ContactAttemptsInvalid { get; set; }
        public DateTime ExternalLastUpdateTime { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
        /// <summary>
        /// Both lists share the element type LeadFieldDTO and start null, and the lists themselves
        /// do not restrict which FieldType an element carries.
        /// </summary>
        public List<LeadFieldDTO> MasterFields { get; set; }
        public List<LeadFieldDTO> ResultFields { get; set; }
    }
}

namespace LeadSystem.Contracts.DTOs
{
    public class LeadFieldDTO
    {
        public int Id { get; set; }
        public int LeadId { get; set; }
        public int FieldId { get; set; }
        /// <summary>
        /// Reads UNKNOWN (value 0) until set to MASTER_DATA or RESULT_DATA.
        /// </summary>
        public Enums.FieldType FieldType { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}

namespace LeadSystem.Contracts.DTOs
{
    /// <summary>
    /// Mirrors AppointmentSyncLogDTO with Lead-prefixed counters and the same language defaults.
    /// </summary>
    public class LeadSyncLogDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int LeadFetched { get; set; }
        public int LeadValid { get; set; }
        public int LeadCreated { get; set; }
        public int LeadUpdated { get; set; }
        public DateTime LeadLastUpdated { get; set; }
        public DateTime Created { get; set; }
    }
}

namespace LeadSystem.Contracts.DTOs
{
    /// <summary>
    /// Has no Id: WLOperatorId is its only integer identifier, TenantId is a string, and
    /// CalendarSync is false unless set.
    /// </summary>
    public class WhitelabelTenantDTO
    {
        public int WLOperatorId { get; set; }
        public string TenantId { get; set; }
        public bool CalendarSync { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
