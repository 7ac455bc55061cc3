using Economic.ThirdPartyModels.Enums;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
/// <summary>
/// Every member here is always written, including zero numbers and null references, because none
/// carries a JsonIgnore condition.
/// </summary>
public class EconomicAccount {
		[JsonPropertyName("accountingYears")]
		public string AccountingYears { get; set; }
		[JsonPropertyName("accountNumber")]
		public int AccountNumber { get; set; }
		[JsonPropertyName("accountsSummed")]
		public List<EconomicAccountsSummed> AccountsSummed { get; set; }
		/// <summary>
		/// AccountType and DebitCredit are public fields, not properties; System.Text.Json skips
		/// fields unless IncludeFields or JsonInclude is set, so both carry JsonInclude. The service
		/// sends their values by member name, which the string converter reads.
		/// </summary>
		[JsonInclude]
		[JsonConverter(typeof(JsonStringEnumConverter))]
		[JsonPropertyName("accountType")]
		public AccountType AccountType;
		[JsonPropertyName("barred")]
		public bool Barred { get; set; }
		[JsonPropertyName("balance")]
		public double Balance { get; set; }
		[JsonPropertyName("blockDirectEntries")]
		public bool BlockDirectEntries { get; set; }
		[JsonPropertyName("contraAccount")]
		public EconomicAccountSelf ContraAccount { get; set; }
		[JsonInclude]
		[JsonConverter(typeof(JsonStringEnumConverter))]
		[JsonPropertyName("debitCredit")]
		public DebitCredit DebitCredit;
		[JsonPropertyName("draftBalance")]
		public double DraftBalance { get; set; }
		[JsonPropertyName("name")]
		public string Name { get; set; }
		[JsonPropertyName("self")]
		public string Self { get; set; }
		[JsonPropertyName("totalFromAccount")]
		public EconomicAccountSelf TotalFromAccount { get; set; }
		[JsonPropertyName("vatAccount")]
		public EconomicVatAccountSelf VatAccount { get; set; }		
    }
}
