/*
 * Carries a file name and its raw byte data.
 */
namespace ContractRating.Contracts.DTOs {
	public class OverdraftReportZippedDTO {
		public string FileName { get; set; }
		public byte[] Data { get; set; }
	}
}
