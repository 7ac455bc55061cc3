using Events.Enums;

namespace Events
{
    /// <summary>Moves the mobile details pane to Location.</summary>
    public class ChangeMobileDetailsLocationEvent
    {
        public ChangeMobileDetailsLocationEvent(MobileDetailsLocation location)
        {
            Location = location;
        }

        public MobileDetailsLocation Location { get; }
    }
}
