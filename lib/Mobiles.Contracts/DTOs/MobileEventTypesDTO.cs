namespace Mobiles.Contracts.DTOs
{
    /// <summary>
    /// A type of mobile event as the mobile service stores it: FunctionId is the function an
    /// employee needs access to for using the type, VisibilityInEventPlanner whether the event
    /// planner offers it.
    /// </summary>
    public class MobileEventTypesDTO
    {
        public int? Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int FunctionId { get; set; }
        public bool RatingSensitiveLock { get; set; }
        public bool VisibilityInEventPlanner { get; set; }
    }
}
