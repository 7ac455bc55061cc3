/*
 * Carries one attached file as a name and raw bytes, tied to a record id and an operator id.
 */
namespace ContractRating.Contracts.DTOs {
	public class ERPAttachedFileDTO {
		public int Id { get; set; }
		public int RecordId { get; set; }
		public int WLOperatorId { get; set; }
		public string FileName { get; set; }
		public byte[] FileData { get; set; }
	}
}
