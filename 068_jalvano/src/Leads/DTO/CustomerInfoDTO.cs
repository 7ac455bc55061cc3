namespace jalvano.Leads.DTO
{
    /// <summary>
    /// DTO for customer info storage
    /// </summary>
    public class CustomerInfoDTO
    {
        /// <summary>
        /// Gets or sets the CVR
        /// </summary>
        public int CVR { get; set; }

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
        /// Gets or sets the foundation year
        /// </summary>
        public string FoundedYear { get; set; }

        /// <summary>
        /// Gets or sets the status
        /// </summary>
        public string Status { get; set; }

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
        /// Gets or sets the contact e-mail
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets the contact phone number
        /// </summary>
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the trade code
        /// </summary>
        public string TradeCode { get; set; }

        /// <summary>
        /// Gets or sets the company id
        /// </summary>
        public int? CompanyID { get; set; }
        /// <summary>
        /// Kept next to Address and not derived from it. CVR is an int here, unlike the string CVR
        /// in CampaignLeadDTO and LookupDTO. Parsing from those drops leading zeros, so "01234"
        /// becomes 1234, and text that is not a number cannot be stored.
        /// </summary>
        public string CorrectedAddress { get; set; }
    }
}
