/*
 * Plain data-transfer shapes for SIP extensions, extension states, phone types, company access
 * links and subscription counts. None has behavior, constructors or validation, so every rule
 * lives in whatever code fills or reads them. Each Simple variant shares identically named and
 * typed members with its full counterpart, so it can be filled member by member from it. Nullable
 * members tell an absent value apart from a default one, while non-nullable members such as Line,
 * CallLimit or NoInvoice read as 0 or false when never set. The subscription overview nests two
 * lists of name-and-count groups.
 */
using System;
using System.Collections.Generic;

namespace SIPExtensionSystem.Contracts.DTOs
{
    public class CompanyDTO
    {
        public int Id { get; set; }

        public int CompanyId { get; set; }
        public int WLOperatorId { get; set; }
    }

    public class EmployeeCompanyAccessDTO
    {
        public int Id { get; set; }

        public int Company { get; set; }

        /// <summary>
        /// All three links can be null, and a null HasNoAccess is a third state distinct from
        /// false, so readers have to choose how to treat it.
        /// </summary>
        public Nullable<int> EmployeeCompanyId { get; set; }

        public Nullable<int> EmployeeId { get; set; }

        public Nullable<bool> HasNoAccess { get; set; }
    }

    public class PhoneTypeDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Non-nullable, unlike most flags here, so a phone type whose value was never set reads as
        /// false.
        /// </summary>
        public bool EnableRazor { get; set; }

        public Nullable<int> MaxPhoneBookEntries { get; set; }

        public string UserAgent { get; set; }

        public string Type { get; set; }

        public string PhoneMake { get; set; }

        public string Encoding { get; set; }

        public Nullable<int> FuncKeyCount { get; set; }

        public Nullable<int> SideCarCount { get; set; }

        public string Producer { get; set; }

        public Nullable<int> FuncKeyDocRecId { get; set; }

        public Nullable<int> FuncKeyLabelMaxLen { get; set; }

        public string FunctionKeysLabelTemplate { get; set; }

        public Nullable<bool> EnforceSecureProvisioning { get; set; }

        public string LegacyConfigUpdateProcedure { get; set; }

        public Nullable<int> SideCarPanels { get; set; }
    }

    public class PhoneTypeSimpleDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }
    }

    public class SIPExtensionDTO
    {
        public int Id { get; set; }
        public int Company { get; set; }
        public Nullable<System.DateTime> StartDate { get; set; }
        /// <summary>
        /// Held as a decimal, so comparisons are numeric and any leading zeros in an entered
        /// extension are not kept.
        /// </summary>
        public decimal Extension { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        public string Host { get; set; }
        public string EmailAddress { get; set; }
        public Nullable<int> EmployeeId { get; set; }
        public Nullable<int> MobileNumberId { get; set; }
        public string BusyExtension { get; set; }
        public string DNDExtension { get; set; }
        public string UnavailExtension { get; set; }
        public Nullable<int> StateId { get; set; }
        public Nullable<bool> RingDual { get; set; }
        public string CID { get; set; }
        public string NamedCallGroup { get; set; }
        public string NamedPickupGroup { get; set; }
        public Nullable<int> AccountNumber { get; set; }
        public Nullable<bool> Night { get; set; }
        /// <summary>
        /// A string, whereas PhoneTypeDTO carries an int Id plus a string Name, so matching an
        /// extension to a phone type goes through whatever text this holds.
        /// </summary>
        public string PhoneType { get; set; }
        public string IPNumber { get; set; }
        public int Line { get; set; }
        public Nullable<bool> VoiceMail { get; set; }
        public Nullable<int> TimeOut { get; set; }
        public Nullable<bool> NoShow { get; set; }
        public Nullable<System.DateTime> Closed { get; set; }
        public Nullable<int> LCREntry { get; set; }
        public Nullable<int> SIPPort { get; set; }
        public Nullable<bool> Trunk { get; set; }
        public Nullable<bool> HiddenNumber { get; set; }
        public Nullable<bool> UseTCP { get; set; }
        public Nullable<int> Port { get; set; }
        /// <summary>
        /// A nullable int here but a bool on PhoneTypeDTO, so copying between the two needs an
        /// explicit conversion.
        /// </summary>
        public Nullable<int> EnableRazor { get; set; }
        public string LastContact { get; set; }
        public Nullable<bool> OverwriteTrunkPAIWithCALLERID { get; set; }
        public Nullable<bool> EnableVPN { get; set; }
        public Nullable<bool> SRTP { get; set; }
        /// <summary>
        /// Non-nullable, so an unset limit and an explicit limit of 0 both read as 0.
        /// </summary>
        public int CallLimit { get; set; }
        public string IPNumberFull { get; set; }
        public Nullable<System.DateTime> InvoiceDate { get; set; }
        public Nullable<System.DateTime> CostClosedDate { get; set; }
        public Nullable<bool> UseProxy { get; set; }
        public Nullable<System.DateTime> InvoiceClosedDate { get; set; }
        public string DectHandsetId { get; set; }
        public Nullable<int> HandsetRegistrationStart { get; set; }
        /// <summary>
        /// Created with CreatedUser and LastEdit with LastEditUser form timestamp-and-user pairs,
        /// the same four members SIPExtensionStateDTO carries.
        /// </summary>
        public Nullable<System.DateTime> Created { get; set; }
        public string CreatedUser { get; set; }
        public Nullable<System.DateTime> LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }

    public class SIPExtensionSimpleDTO
    {
        public int Id { get; set; }

        public int Company { get; set; }

        public decimal Extension { get; set; }

        public string Name { get; set; }
    }

    public class SIPExtensionStateDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// The only non-nullable flag of the three, so it defaults to false while the other two
        /// default to null.
        /// </summary>
        public bool NoInvoice { get; set; }
        public Nullable<bool> NoTrafficInvoice { get; set; }
        public Nullable<bool> ForceWLInvoice { get; set; }
        public Nullable<System.DateTime> Created { get; set; }
        public string CreatedUser { get; set; }
        public Nullable<System.DateTime> LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }

    public class SIPExtensionSubscriptionGroupDTO
    {
        public string Name { get; set; }
        public int Count { get; set; }
    }

    public class SIPExtensionSubscriptionOverviewDTO
    {
        /// <summary>
        /// Neither list is initialized, so both stay null until assigned and must be created before
        /// adding groups.
        /// </summary>
        public List<SIPExtensionSubscriptionGroupDTO> OpenSubscriptionGroups { get; set; }
        public List<SIPExtensionSubscriptionGroupDTO> ClosedSubscriptionGroups { get; set; }
    }
}
