/*
 * Holds a task group's ID, name and WLOperatorID, with an OrderBy integer.
 */
namespace ErpService.Contracts.DTO
{
    public class TaskGroupDTO
    {
        public int ID { get; set; }
        public int WLOperatorID { get; set; }
        public string Name { get; set; }
        public int OrderBy { get; set; }
    }
}
