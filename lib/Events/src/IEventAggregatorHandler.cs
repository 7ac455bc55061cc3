using Caliburn.Micro;

namespace Events
{
    /// <summary>
    /// A ribbon that publishes events: the hosting window hands it the event aggregator of the
    /// program it belongs to.
    /// </summary>
    public interface IEventAggregatorHandler
    {
        IEventAggregator EventAggregator { get; set; }
    }
}
