namespace CompanyService.Contracts.DTOs
{
    /// <summary>
    /// A company as the CVR registry lookup returns it; the company form fills its fields from it.
    /// </summary>
    public class CVRLookupDTO
    {
        public string Name { get; set; }
        public int CVRNumber { get; set; }
        public int CVRPUnit { get; set; }
        public string PhoneNumber { get; set; }
        public string Address { get; set; }
        public string Email { get; set; }
        public string City { get; set; }
        public string ZipCode { get; set; }
        public string MainBranchCode { get; set; }
    }
}
