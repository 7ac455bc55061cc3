using System;
using System.Collections.Generic;
using System.Linq;

namespace jalvano.Leads.DTO
{
	/// <summary>
	/// DTO for saving leads from Kopidata or other legacy leads into a single table
	/// </summary>
	internal class LegacyLeadDTO
	{	
		/// <summary>
		/// Initializes a new instance of the LegacyLeadDTO class
		/// </summary>
		public LegacyLeadDTO()
		{
			// Starts as an empty list so it can be enumerated without a null check, though the
			// setter still accepts null. Because it is typed IEnumerable, entries are replaced by
			// assigning a new sequence.
			Possibilities = new List<LookupDTO>();
		}

		/// <summary>
		/// Gets or sets the Id
		/// </summary>
		public int ID { get; set; }

		/// <summary>
		/// Gets or sets the Name
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the CVR
		/// </summary>
		public string CVR { get; set; }

		/// <summary>
		/// Gets or sets the StreetName
		/// </summary>
		public string StreetName { get; set; }

		/// <summary>
		/// Gets or sets the PostalCode
		/// </summary>
		public string PostalCode { get; set; }

		/// <summary>
		/// Gets or sets the City
		/// </summary>
		public string City { get; set; }

		/// <summary>
		/// Gets or sets the ContactDate
		/// </summary>
		public DateTime? ContactDate { get; set; }

		/// <summary>
		/// Gets or sets the ContactPerson
		/// </summary>
		public string ContactPerson { get; set; }

		/// <summary>
		/// Gets or sets the Phone
		/// </summary>
		public string Phone { get; set; }

		/// <summary>
		/// Gets or sets the comments
		/// </summary>
		public string Comments { get; set; }

		/// <summary>
		/// Gets or sets the MatchReasons
		/// </summary>
		public string MatchReasons { get; set; }

		/// <summary>
		/// Gets or sets the possible lookups for a customer
		/// </summary>
		public IEnumerable<LookupDTO> Possibilities { get; set; }
	}
}
