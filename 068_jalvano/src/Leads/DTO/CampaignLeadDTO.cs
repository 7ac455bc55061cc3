using System;

namespace jalvano.Leads.DTO
{
    /// <summary>
    /// DTO for Lead specific to Campaigns & Letters
    /// </summary>
    public class CampaignLeadDTO : EditableDTO
    {
        /// <summary>
        /// Gets or sets the CVR
        /// </summary>
        public string CVR { get; set; }

        /// <summary>
        /// Gets or sets the number of employees
        /// </summary>
        public int NumberOfEmployees { get; set; }

        /// <summary>
        /// Gets or sets the decision maker
        /// </summary>
        public string DecisionMaker { get; set; }

        /// <summary>
        /// Gets or sets the credit rating
        /// </summary>
        public string CreditRating { get; set; }

        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the address
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// Gets or sets the zip code
        /// </summary>
        public string ZipCode { get; set; }

        /// <summary>
        /// Gets or sets the city
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Gets or sets the trade code
        /// </summary>
        public string TradeCode { get; set; }

        /// <summary>
        /// When a lead became a customer
        /// </summary>
        public DateTime? BecameCustomer { get; set; }

        /// <summary>
        /// If never contact is checked
        /// </summary>
        public bool NeverContact { get; set; }
        /// <summary>
        /// Kept next to Address and not derived from it. CVR is a string here, while
        /// CustomerInfoDTO holds it as an int, so copying between them needs a conversion.
        /// </summary>
        public string CorrectedAddress { get; set; }
    }
}
