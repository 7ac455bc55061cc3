/*
 * Bundles product, country and service code lists, each starting empty, plus AllContracts, which
 * has no initializer and stays null until set.
 */
using System.Collections.Generic;

namespace CustomerContracts.Contracts.DTOs
{
	public class SupportDataDTO
	{
		public virtual List<ProductDTO> Products { get; set; } = new List<ProductDTO>();
		public virtual List<CountryCodeDTO> CountryCodes { get; set; } = new List<CountryCodeDTO>();
		public virtual List<ServiceCodeDTO> ServiceCodes { get; set; } = new List<ServiceCodeDTO>();
		public virtual List<CustomerContractDTO> AllContracts { get; set; }
	}
}
