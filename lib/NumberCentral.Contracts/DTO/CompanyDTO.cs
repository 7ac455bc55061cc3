namespace NumberCentral.Contracts.DTO
{
    /// <summary>
    /// The company a number is reserved for or in use by.
    /// </summary>
    public class CompanyDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
    }
}
