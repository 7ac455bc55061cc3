namespace CompanyService.Contracts.DTOs
{
    /// <summary>
    /// A company with its contact details: the contact person and the email address mail to the
    /// company goes to.
    /// </summary>
    public class CompanyDetailDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string ContactPerson { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// The company's customer number in the accounting system.
        /// </summary>
        public int AccountNumber { get; set; }
    }
}
