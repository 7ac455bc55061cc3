/*
 * Describes one menu node: ID, name, a nullable ParentID, an optional sort order and icon bytes.
 */
namespace ErpService.Contracts.DTO
{
    public class ERPMenuDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int? ParentID { get; set; }
        public int? SortOrder { get; set; }
        public byte[] Icon { get; set; }
    }
}
