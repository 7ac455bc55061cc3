namespace ErpService.Contracts.DTO
{
    /// <summary>
    /// A customer company of a white-label operator as the ERP service lists it.
    /// </summary>
    public class CompanyDTO
    {
        public int ID { get; set; }
        public int WLOperatorID { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string InvoiceEmail { get; set; }
        public bool IsActive { get; set; }
    }
}
