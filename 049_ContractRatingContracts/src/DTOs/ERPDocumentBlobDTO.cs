/*
 * Carries one stored document as raw bytes with a file name, keyword, record id and operator id.
 */
namespace ContractRating.Contracts.DTOs {
	public class ERPDocumentBlobDTO {
		public int ID { get; set; }
		public int RecId { get; set; }
		public int WlOperatorId { get; set; }
		public string FileName { get; set; }
		public string KeyWord { get; set; }
		public byte[] ImageData { get; set; }
	}
}
