/*
 * Maps a unique id to the name of its location.
 */
namespace Warehouse.Contracts.DTO
{
    public class WareItemLocationDTO
    {
        public string UniqueID { get; set; }
        public string LocationName { get; set; }
    }
}
