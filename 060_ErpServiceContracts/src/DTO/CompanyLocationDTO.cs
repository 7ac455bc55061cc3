/*
 * Holds a named location and address for a company, with an optional ParentID that is null when
 * unset.
 */
namespace ErpService.Contracts.DTO
{
    public class CompanyLocationDTO
    {
        public int ID { get; set; }
        public int Company { get; set; }
        public string Location { get; set; }
        public string Address { get; set; }
        public int? ParentID { get; set; }
    }
}
