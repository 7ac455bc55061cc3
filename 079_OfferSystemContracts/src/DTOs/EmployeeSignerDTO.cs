/*
 * Links an EmployeeId to a SignerEmployeeId under one WLOperatorId. It carries a name for each,
 * the signer's email address and audit fields.
 */
using System;

namespace OfferSystem.Contracts.DTOs
{
    public class EmployeeSignerDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public int SignerEmployeeId { get; set; }
        public string SignerEmployeeName { get; set; }
        public string SignerEmployeeEmailAddress { get; set; }
        /// <summary>
        /// TombStone is nullable and stays null until set, unlike the non-nullable Created and
        /// LastEdit.
        /// </summary>
        public DateTime? TombStone { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
