/*
 * Bundles lookup lists of country codes, companies and service codes with one operator record; the
 * lists have no initializers and start null.
 */
using System.Collections.Generic;

namespace CustomerContracts.Contracts.DTOs
{
	public class ContractDataDTO
	{
		public virtual List<CountryCodeDTO> CountryCodes { get; set; }
		public virtual List<CompanyDTO> Companies { get; set; }
		public virtual List<ServiceCodeDTO> ServiceCodes { get; set; }
		public virtual WlOperatorDTO WlOperator { get; set; }

	}
}
