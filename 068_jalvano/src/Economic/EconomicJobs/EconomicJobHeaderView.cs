using Economics.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace jalvano.Economic.EconomicJobs
{
	/// <summary>
	/// Economic job header for view
	/// </summary>
	public class EconomicJobHeaderView : INotifyPropertyChanged, INotifyPropertyChanging
	{
		/// <summary>
		/// Backing field for Status, the only property that raises PropertyChanged. The other
		/// properties change without notifying bound views.
		/// </summary>
		private int status;

		/// <summary>
		/// Gets or sets Id
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// Gets or sets Company
		/// </summary>
		public int? Company { get; set; }

		/// <summary>
		/// Gets or sets company name
		/// </summary>
		public string CompanyName { get; set; }

		/// <summary>
		/// Gets or sets LineType
		/// </summary>
		public string LineType { get; set; }

		/// <summary>
		/// Gets or sets Heading
		/// </summary>
		public string Heading { get; set; }

		/// <summary>
		/// Gets or sets TextLine1
		/// </summary>
		public string TextLine1 { get; set; }

		/// <summary>
		/// Gets or sets TextLine2
		/// </summary>
		public string TextLine2 { get; set; }

		/// <summary>
		/// Gets or sets Gebyr
		/// </summary>
		public decimal Gebyr { get; set; }

		/// <summary>
		/// Gets or sets Total
		/// </summary>
		public decimal Total { get; set; }
		
		/// <summary>
		/// Gets or sets Status
		/// </summary>
		public int Status
		{
			get
			{
				return status;
			}
			set
			{
				status = value;
				// Raised even when the value is unchanged. This setter does not raise
				// PropertyChanging.
				Notify("Status");

			} 
		}
		
		/// <summary>
		/// Gets or sets Created
		/// </summary>
		public DateTime? Created{ get; set; }

		/// <summary>
		/// Gets or sets CreatedUser
		/// </summary>
		public string CreatedUser { get; set; }

		/// <summary>
		/// Gets or sets LastEdit
		/// </summary>
		public DateTime? LastEdit { get; set; }

		/// <summary>
		/// Gets or sets LastEditUser
		/// </summary>
		public string LastEditUser { get; set; }

		/// <summary>
		/// Gets or sets economicJobLines
		/// </summary>
		public List<EconomicJobLineDTO> economicJobLines { get; set; } = new List<EconomicJobLineDTO>();

		/// <summary>
		/// PropertyChanged even fired after a property has changed
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// PropertyChanging even fired before a property changes
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// Triggers propertychanges to subscribers
		/// </summary>
		public void Notify(string propertyName)
		{
			// With no subscribers the call does nothing.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
