/*
 * Holds two extra number strings tied to one call record by CDRId.
 */
namespace ContractRating.Contracts.DTOs {
	public class CDRAddonDTO {
		public int CDRId { get; set; }
		public string InboundDialedNumber { get; set; }
		public string OutCallerId { get; set; }
	}
}
