/*
 * Holds one access row for a company; every field except Id and Company is nullable, so unset
 * values stay null.
 */
using System;

namespace ResellerSystem.Contracts.DTOs
{
    public class EmployeeCompanyAccessDTO
    {
        public Int32 Id { get; set; }
        public Int32 Company { get; set; }
        public Int32? EmployeeCompanyId { get; set; }
        public Int32? EmployeeId { get; set; }
        public Boolean? HasNoAccess { get; set; }
    }
}
