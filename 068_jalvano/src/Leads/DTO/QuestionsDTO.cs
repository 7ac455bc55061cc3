namespace jalvano.Leads.DTO
{
	/// <summary>
	/// DTO for asking questions against
	/// </summary>
	public class QuestionsDTO
	{
		/// <summary>
		/// Nullable ints here, unlike the string CVR fields in the other lead DTOs.
		/// </summary>
		public int? CVR { get; set; }

		public int? CVRP { get; set; }

		public string Name { get; set; }

		public string[] PhoneNumbers { get; set; }
	}
}
