using System;
using NumberCentral.Contracts.Enums;

namespace NumberCentral.Contracts.DTO
{
    /// <summary>
    /// One number (MSISDN) in the inventory: its status, the operator that owns it and the one
    /// that uses it, the company it is reserved for, and its network.
    /// </summary>
    public class NumberDTO
    {
        public int ID { get; set; }
        public long MSISDN { get; set; }
        public NumberStatus NumberStatus { get; set; }
        public WlOperatorDTO WLUser { get; set; }
        public WlOperatorDTO WLOwner { get; set; }
        public CompanyDTO Company { get; set; }
        public int? CompanyID { get; set; }
        public NetworkOperator NetworkOperator { get; set; }
        public decimal? Price { get; set; }
        public string Type { get; set; }
        public DateTime? ReservedReleaseDate { get; set; }
        public bool? ExportedCPS { get; set; }
        public DateTime? LastStatusUpdate { get; set; }
        public DateTime? Lastedit { get; set; }
        public string LasteditUser { get; set; }
        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
    }
}
