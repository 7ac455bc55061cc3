using System;

namespace NumberCentral.Contracts.DTO
{
    /// <summary>
    /// Number settings of one white-label operator: the company that holds its smartwatch numbers
    /// and how many of them are kept reserved.
    /// </summary>
    public class WLConfigDTO
    {
        public int WLOperatorId { get; set; }
        public int? SmartwatchNumbersCompany { get; set; }
        public int ThresholdReservedSmartwatches { get; set; }
        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
