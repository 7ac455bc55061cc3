namespace Events
{
    /// <summary>Published by a view model when it starts or stops loading or saving.</summary>
    public class BusyStateChangedEvent
    {
        public BusyStateChangedEvent(bool isBusy)
        {
            IsBusy = isBusy;
        }

        public bool IsBusy { get; }
    }
}
