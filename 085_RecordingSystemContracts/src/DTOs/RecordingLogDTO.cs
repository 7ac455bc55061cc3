/*
 * Plain log entry with a file name, a free-text Status, public and private IP addresses and an
 * optional RecordingId.
 */
using System;

namespace RecordingSystem.Contracts.DTOs
{
    public class RecordingLogDTO
    {
        public int Id { get; set; }
        public int? EmployeeIdA { get; set; }
        public int? EmployeeIdB { get; set; }
        public DateTime LogDate { get; set; }
        public string PublicIpAddress { get; set; }
        public string PrivateIpAddress { get; set; }
        public string FileName { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Granted and logged-in employees are stored as a name plus a nullable id, while A and B
        /// carry ids only.
        /// </summary>
        public string GrantedEmployeeOne { get; set; }
        public int? GrantedEmployeeIdOne { get; set; }
        public string GrantedEmployeeTwo { get; set; }
        public int? GrantedEmployeeIdTwo { get; set; }
        public string LoggedInEmployee { get; set; }
        public int? LoggedInEmployeeId { get; set; }
        public int? RecordingId { get; set; }
    }
}
