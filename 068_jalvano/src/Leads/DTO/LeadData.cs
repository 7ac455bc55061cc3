using System;

namespace jalvano.Leads.DTO
{
	/// <summary>
	/// The lead a company form is opened from: its company, address and contact details, the
	/// salesperson it belongs to and when and where it was taken.
	/// </summary>
	public class LeadData
	{
		public int ID { get; set; }

		public string CompanyName { get; set; }

		public string CVRNumber { get; set; }

		public string PhoneNumber { get; set; }

		public string StreetName { get; set; }

		public string PostalCode { get; set; }

		public string ContactName { get; set; }

		public string ContactPhone { get; set; }

		public string Email { get; set; }

		public string Comment { get; set; }

		public int SalesPerson { get; set; }

		public DateTime Datetime { get; set; }

		public string Location { get; set; }
	}
}
