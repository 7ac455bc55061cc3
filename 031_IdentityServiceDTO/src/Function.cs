namespace IdentityService.DTO
{
    /// <summary>
    /// Role function; ID is null for a function not yet stored, and ParentID is null for a
    /// function at the top of the tree.
    /// </summary>
    public class Function
    {
        public int? ID { get; set; }
        public int? ParentID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
