/*
 * Assigns an employee in a company and operator to a product commission group, with nullable
 * creation and last-edit audit stamps.
 */
using System;

namespace EmployeeService.Contracts.DTOs
{
    public class EmployeeCommissionGroupDTO
    {
        public int Id { get; set; }

        public int WLOperatorId { get; set; }

        public int Company { get; set; }

        public int EmployeeId { get; set; }

        public int ProductCommisionGroupId { get; set; }

        /// <summary>
        /// CommissionCompanyId is the only nullable link, so an assignment can be sent without it.
        /// </summary>
        public int? CommissionCompanyId { get; set; }

        public DateTime? LastEdit { get; set; }

        public string LastEditUser { get; set; }

        public DateTime? Created { get; set; }

        public string CreatedUser { get; set; }
    }
}
