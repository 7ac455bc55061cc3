namespace Mobiles.Presentation
{
    /// <summary>
    /// A type of mobile event as the event planner lists it (mapped by name from MobileEventTypesDTO).
    /// </summary>
    public class MobileEventTypes
    {
        public int? Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int FunctionId { get; set; }
        public bool RatingSensitiveLock { get; set; }
        public bool VisibilityInEventPlanner { get; set; }
    }
}
