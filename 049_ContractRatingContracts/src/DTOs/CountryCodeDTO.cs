/*
 * Describes a country code entry with its name, country number and EEA flag.
 */
namespace ContractRating.Contracts.DTOs {
	public class CountryCodeDTO {
		public int Id { get; set; }
		public string Name { get; set; }
		public int Country { get; set; }
		public bool IsEEA { get; set; }
	}
}
