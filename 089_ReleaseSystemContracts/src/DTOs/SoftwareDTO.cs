namespace ReleaseSystem.Contracts.DTOs
{
    /// <summary>
    /// A software product of the release gateway (/releases/v1/Softwares), that release notes and
    /// webhooks point at by SoftwareId.
    /// </summary>
    public class SoftwareDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }
    }
}
