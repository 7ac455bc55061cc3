namespace ContactService.Contracts.DTOs
{
    /// <summary>
    /// A named speed-dial phone book of a company.
    /// </summary>
    public class SpeedDialPhoneBookDTO
    {
        public int Id { get; set; }
        public int Company { get; set; }
        public string Name { get; set; }
    }
}
