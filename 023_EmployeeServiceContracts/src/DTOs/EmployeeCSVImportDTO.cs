/*
 * Holds one flat employee row for CSV import, combining contact, telephony, voicemail, forwarding,
 * self-service, department and number-porting settings in one shape.
 */
using System;

namespace EmployeeService.Contracts.DTOs
{
    public class EmployeeCSVImportDTO
    {
        /// <summary>
        /// EmployeeID and CompanyID are non-nullable, so a row that lacks them arrives as 0 rather
        /// than null.
        /// </summary>
        public int EmployeeID { get; set; }
        public int CompanyID { get; set; }
        public string Email { get; set; }
        public string Name { get; set; }
        public string ExtensionLocalNumber { get; set; }
        public string Mobil { get; set; }
        /// <summary>
        /// The nullable bool flags here and below keep null apart from false, so an unset flag can
        /// be told from a disabled one.
        /// </summary>
        public bool? SipEnable { get; set; }
        public string SipType { get; set; }
        public string DID { get; set; }
        public string MAC { get; set; }
        public bool? SkypeEnable { get; set; }
        public string SkypeName { get; set; }
        /// <summary>
        /// SkypeNumber, Knock, Wloperator and OrderNumber are plain ints and default to 0 when
        /// absent.
        /// </summary>
        public int SkypeNumber { get; set; }
        public string SharedTaken { get; set; }
        public int Knock { get; set; }
        public bool? VoiceMailToEmail { get; set; }
        public bool? DeleteVoiceMailWhenSendtToEmail { get; set; }
        public bool? SMSAtNewVoiceMail { get; set; }
        /// <summary>
        /// These forwarding settings are strings, so any numbers inside them must be parsed by the
        /// code reading the row.
        /// </summary>
        public string AfterXSecondsForwardToY { get; set; }
        public string ForwardUnconditionalToNumber { get; set; }
        public string ForwardVoiceMailAfterXSecondes { get; set; }
        public bool? EnableAdministration { get; set; }
        public bool? EnableMobilSelfService { get; set; }
        public bool? EnableShowingOfDashboard { get; set; }
        public bool? EnableDashboardConversionFunctionality { get; set; }
        public bool? EnableUniConnect { get; set; }
        /// <summary>
        /// The department comes both as text and as a nullable id, and nothing here keeps the two
        /// consistent.
        /// </summary>
        public string Departament { get; set; }
        public int? DepartamentID { get; set; }
        public bool? OnlyLocalCall { get; set; }
        public string ICC { get; set; }
        public string DonorICC { get; set; }
        public DateTime? PortDate { get; set; }
        public int Wloperator { get; set; }
        public int OrderNumber { get; set; }
        public int? AbbTybe { get; set; }
    }
}
