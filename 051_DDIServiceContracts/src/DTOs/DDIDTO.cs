/*
 * Carries the full set of fields for one DDI record as plain settable properties, with no
 * validation or behaviour. Most value fields are nullable, so an unset value arrives as null
 * rather than zero or false. Id, Company, ListedNumber and Monitor are not nullable and default to
 * 0 or false when not assigned.
 */
using System;

namespace DDIService.Contracts.DTOs
{
    public class DDIDTO
    {
        public int Id { get; set; }
        /// <summary>
        /// A non-nullable int, so a DTO built without setting it reports company 0, while
        /// ListedCompany and InvoiceCompanyId can be absent.
        /// </summary>
        public int Company { get; set; }
        public string Number { get; set; }
        public string Extension { get; set; }
        public DateTime? StartDate { get; set; }
        public bool ListedNumber { get; set; }
        public int? ListedCompany { get; set; }
        public int? InvoiceCompanyId { get; set; }
        public int? LocationId { get; set; }
        public int? DepartmentId { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Host { get; set; }
        public int? Port { get; set; }
        public bool? SYSAZA { get; set; }
        public DateTime? Closed { get; set; }
        public string Notes { get; set; }
        public string PortType { get; set; }
        public DateTime? PortDate { get; set; }
        public DateTime? PortDateWish { get; set; }
        public string DDINumbers { get; set; }
        public string OverwriteExtension { get; set; }
        public string UnavailExtension { get; set; }
        public string ShowName { get; set; }
        public string RingtoneURL { get; set; }
        public string TrunkType { get; set; }
        public bool? Register { get; set; }
        public bool? Night { get; set; }
        public bool? IsDefaultTrunk { get; set; }
        public string DDIOverflow { get; set; }
        public string CID { get; set; }
        public string Trunkname { get; set; }
        public bool? IsHostValid { get; set; }
        public string HostIP { get; set; }
        public bool Monitor { get; set; }
        public bool? ShowHiddenNumber { get; set; }
        public bool? DtmfInfo { get; set; }
        public int? EmployeeId { get; set; }
        /// <summary>
        /// A plain nullable int; nothing in this type ties its value to the PortingStatuses enum.
        /// </summary>
        public int? PortingStatusId { get; set; }
        public string PilotNumber { get; set; }
        public int? LimitInboundLines { get; set; }
        public string E164Number { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public DateTime? CostClosedDate { get; set; }
        public DateTime? InvoiceClosedDate { get; set; }
        /// <summary>
        /// Created and LastEdit are nullable here, unlike DDIHistoryDTO.LastEdit, which is a plain
        /// DateTime.
        /// </summary>
        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
