/*
 * Describes one product group task: its step, priority, department and auto-advance flag, with an
 * optional order type, product group, days forward and resource.
 */
namespace jalvano.OrderTasksGenerators
{
    class ProductGroupTask
    {
        public int ID { get; set; }
        public int? OrderTypeID { get; set; }
        public string Description { get; set; }
        public int? ProductGroupID { get; set; }
        public int Step { get; set; }
        public int Priority { get; set; }
        public int DepartmentID { get; set; }
        public int? DaysForward { get; set; }
        public bool AutoNextStep { get; set; }
        public int? ResourceID { get; set; }
    }
}
