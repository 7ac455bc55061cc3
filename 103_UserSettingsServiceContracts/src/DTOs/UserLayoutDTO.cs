/*
 * Plain settable data for one employee's named layout: raw bytes tagged with client and layout
 * kind, a default flag, and creation and last-edit stamps.
 */
using System;
using UserSettingsService.Contracts.Enums;

namespace UserSettingsService.Contracts.DTOs
{
    public class UserLayoutDTO
    {
        public int Id { get; set; }
        public int EmployeeId { get; set; }
        /// <summary>
        /// Starts as 0, which no ClientType member names.
        /// </summary>
        public ClientType ClientType { get; set; }
        public string Name { get; set; }
        public byte[] Data { get; set; }
        public LayoutType LayoutType { get; set; }
        public bool IsDefault { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
    }
}
