namespace ContactService.Contracts.DTOs
{
    /// <summary>
    /// Links a SIP extension to a speed-dial phone book it may use.
    /// </summary>
    public class SpeedDialPhoneBookExtensionDTO
    {
        public int Id { get; set; }
        public int SpeedDialPhoneBookId { get; set; }
        public string SpeedDialPhoneBookName { get; set; }
        public int SIPExtensionId { get; set; }
        public string SIPExtensionName { get; set; }
    }
}
