/*
 * Holds one saved layout: its raw bytes in Data, owner and operator ids, kind, default flag and
 * audit stamps.
 */
using ErpService.Contracts.Enums;
using System;

namespace ErpService.Contracts.DTO
{
    public class UserLayoutDTO
    {
        public int Id { get; set; }
        public int EmployeeId { get; set; }
        public int WLOperatorId { get; set; }
        public string Name { get; set; }
        public byte[] Data { get; set; }
        /// <summary>
        /// When unset, Type is LAYOUT, the enum's zero member.
        /// </summary>
        public LayoutType Type { get; set; }
        public bool IsDefault { get; set; }
        public DateTime LastEdit { get; set; }
        public DateTime Created { get; set; }
        public string LastEditUser { get; set; }
        public string CreatedUser { get; set; }
    }
}
