namespace ContractRating.Contracts.DTOs {
	/// <summary>
	/// PDF stored for one overdraft report; callers read the file name it is saved under.
	/// </summary>
	public class OverdraftReportPDFDTO {
		public string FileName { get; set; }
	}
}
