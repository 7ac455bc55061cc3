namespace CompanyService.Contracts.DTOs
{
    /// <summary>
    /// A short form of a company for lists and pickers: id, names, CVR number and whether it is
    /// active.
    /// </summary>
    public class CompanySimpleDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string CVR { get; set; }
        public bool IsActive { get; set; }
    }
}
