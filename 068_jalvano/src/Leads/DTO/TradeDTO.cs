using System.Collections.Generic;

namespace jalvano.Leads.DTO
{
    /// <summary>
    /// DTO for getting general information about a trade
    /// </summary>
    public class TradeDTO
    {
        /// <summary>
        /// Gets or sets the TradeCode
        /// </summary>
        public string TradeCode { get; set; }

        /// <summary>
        /// Gets or sets the ParentTradeCode
        /// </summary>
        public string ParentTradeCode { get; set; }

        /// <summary>
        /// Gets or sets the Level
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Section
        /// </summary>
        public string Section { get; set; }

        /// <summary>
        /// Gets or sets the ChildTrades
        /// </summary>
        public IEnumerable<TradeDTO> ChildTrades { get; set; }

        /// <summary>
        /// Gets or sets the CompanyCount
        /// </summary>
        public int CompanyCount { get; set; }

        /// <summary>
        /// Gets or sets the CompanyPercent
        /// </summary>
        public decimal CompanyPercent { get; set; }

        /// <summary>
        /// Gets or sets the LeadCount
        /// </summary>
        public int LeadCount { get; set; }

        /// <summary>
        /// Gets or sets the LeadPercent
        /// </summary>
        public decimal LeadPercent { get; set; }

        /// <summary>
        /// Gets or sets the EmployeeAverage
        /// </summary>
        public decimal EmployeeAverage { get; set; }
    }
}
