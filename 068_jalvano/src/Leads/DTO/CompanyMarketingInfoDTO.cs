using System.Collections.Generic;
using System.Linq;

namespace jalvano.Leads.DTO
{
	/// <summary>
	/// Marketing Inforamtion for a given company
	/// </summary>
	internal class CompanyMarketingInfoDTO
	{
		/// <summary>
		/// Validation of the CompanyID, thus there is no sent back in exeptional cases, the company null might be returned from backend.
		/// </summary>
		public bool ValidCompany { get; set; }

		/// <summary>
		/// PK of the company
		/// </summary>
		public int CompanyID { get; set; }

		/// <summary>
		/// A list of selected contact methods for the company
		/// </summary>
		public List<int> MarketingCompanyContactMethods { get; set; } = new List<int>();

		/// <summary>
		/// Gets or sets the company trade code.
		/// </summary>
		public string TradeCode { get; set; }

		/// <summary>
		/// A list of selected reasons for switching provider
		/// </summary>
		public List<int> MarketingCompanySwitchProviderReasons { get; set; } = new List<int>();

		/// <summary>
		/// Uddybning (beskriv hvor du har hørt omos)
		/// </summary>
		public string OriginalContactMethod { get; set; }

		/// <summary>
		/// Andet() 
		/// </summary>
		public string ReasonToSwitchProvider { get; set; }

		/// <summary>
		/// A list of campaigns to whom the lead or customer has been sent to 
		/// </summary>
		public List<ViewCampaignDTO> Campaigns { get; set; } = new List<ViewCampaignDTO>();

		/// <summary>
		/// if it is an outbound customer
		/// </summary>   
		public bool IsOutBoundCustomer{ get; set; }

		/// <summary>
		/// Created user
		/// </summary>
		public string CreatedUser { get; set; }
	}
}
