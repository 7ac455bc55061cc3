/*
 * Assigns an employee within a company to a product commission group and a commission company,
 * with a salesman flag and nullable Created and Lastedit audit fields.
 */
using System;

namespace Economics.Contracts.DTOs
{
    public class EmployeeCommissionGroupsDTO
    {
        public int ID { get; set; }

        public int WLOperatorID { get; set; }

        public int Company { get; set; }
        public int EmployeeID { get; set; }
        public int ProductCommisionGroupID { get; set; }

        public int CommissionCompanyID { get; set; }

        public DateTime? Created { get; set; }

        public string CreatedUser { get; set; }

        public DateTime? Lastedit { get; set; }

        public string LasteditUser { get; set; }
        public bool isSalesman { get; set; }
    }
}
