namespace Communicator.Services.DTO
{
    /// <summary>
    /// A company's SIP extension; LastContact is the time the phone last fetched its config, as text.
    /// </summary>
    public class SIPExtension
    {
        public int Company { get; set; }

        public int Extension { get; set; }

        public string LastContact { get; set; }
    }
}
