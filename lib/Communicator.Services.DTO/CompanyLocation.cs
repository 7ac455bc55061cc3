namespace Communicator.Services.DTO
{
    /// <summary>
    /// One of a company's locations.
    /// </summary>
    public class CompanyLocation
    {
        public int ID { get; set; }

        public string Name { get; set; }
    }
}
