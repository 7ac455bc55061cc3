/*
 * Carries one service code line of a detail, with an amount, minutes, megabytes and a decimal
 * total.
 */
namespace ContractRating.Contracts.DTOs {
	public class OverdraftDetailLineDTO {
		public int Id { get; set; }
		public int OverdraftDetailId { get; set; }
		public string ServiceCode { get; set; }
		public long Amount { get; set; }
		public long Minutes { get; set; }
		public long Megabytes { get; set; }
		public decimal Total { get; set; }
	}
}
