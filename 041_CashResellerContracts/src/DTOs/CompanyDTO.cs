/*
 * Carries a company's id, operator id and name, with no behavior.
 */
using System;

namespace CashReseller.Contracts.DTOs
{
    public class CompanyDTO
    {
        public Int32 Id { get; set; }
        public Int32 WLOperatorId { get; set; }
        public String Name { get; set; }
    }
}
