namespace Communicator.Services.DTO
{
    /// <summary>
    /// An employee as the communicator service lists it for a company.
    /// </summary>
    public class Employee
    {
        public int ID { get; set; }

        public string Name { get; set; }
    }
}
