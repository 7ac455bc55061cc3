namespace Mobiles.Contracts.DTOs
{
    /// <summary>
    /// A company as the pickers show it.
    /// </summary>
    public class CompanyDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// The name followed by the id, e.g. "Abc (1)".
        /// </summary>
        public string NameWithId => $"{Name} ({Id})";
    }
}
