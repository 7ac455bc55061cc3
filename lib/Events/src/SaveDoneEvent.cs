namespace Events
{
    /// <summary>
    /// Published after a save has finished. SaveEvent is the request that started it, or null when
    /// the save was not started by a SaveEvent.
    /// </summary>
    public class SaveDoneEvent
    {
        public SaveDoneEvent(SaveEvent saveEvent = null)
        {
            SaveEvent = saveEvent;
        }

        public SaveEvent SaveEvent { get; }
    }
}
