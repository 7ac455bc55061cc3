namespace Communicator.Services.DTO
{
    /// <summary>
    /// Shares a message template with a company location.
    /// </summary>
    public class TemplateLocation
    {
        public int TemplateID { get; set; }

        public int LocationID { get; set; }
    }
}
