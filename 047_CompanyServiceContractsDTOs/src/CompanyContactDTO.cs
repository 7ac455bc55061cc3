namespace CompanyService.Contracts.DTOs
{
    /// <summary>
    /// Address and contact details of one company, reachable through CompanyDTO.Contact.
    /// </summary>
    public class CompanyContactDTO
    {
        public string Street { get; set; }
        public string HouseNumber { get; set; }
        public string PostalCode { get; set; }
        public string DistrictName { get; set; }
        public string ContactPerson { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string CVR { get; set; }
    }
}
