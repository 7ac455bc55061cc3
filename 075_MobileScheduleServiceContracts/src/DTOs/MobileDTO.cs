/*
 * Carries the columns of one mobile record as plain settable properties, with no logic or
 * validation; nullable types mark the fields that may be absent, such as Closed, AddressId,
 * EmployeeId and LastEdit.
 */
using MobileScheduleService.Contracts.Enums;
using System;

namespace MobileScheduleService.Contracts.DTOs
{
    public class MobileDTO
    {
        public int Id { get; set; }

        public int Company { get; set; }

        public string MobileNumber { get; set; }

        public Nullable<System.DateTime> Closed { get; set; }

        public Nullable<int> AddressId { get; set; }

        public int Extension { get; set; }

        public string Name { get; set; }

        public Nullable<int> EmployeeId { get; set; }

        public int AbbType { get; set; }

        public string EmailAddress { get; set; }

        public string UserEmail { get; set; }

        public bool PrivatePerson { get; set; }

        public bool DisableUpgrade { get; set; }

        /// <summary>
        /// Typed as the SMSGatewayAccess enum, whose members map to the integers 0 to 3.
        /// </summary>
        public SMSGatewayAccess SMSGatewayAccess { get; set; }

        public bool SendUsageWarningEmail { get; set; }

        public int MobileNetworkOperatorID { get; set; }

        public bool HideInCommunicator { get; set; }

        /// <summary>
        /// Non-nullable, so an unset Created stays at DateTime.MinValue, unlike the nullable
        /// LastEdit.
        /// </summary>
        public System.DateTime Created { get; set; }

        public string CreatedUser { get; set; }

        public Nullable<System.DateTime> LastEdit { get; set; }

        public string LastEditUser { get; set; }

        public byte[] RowVersion { get; set; }
    }
}
