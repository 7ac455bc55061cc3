namespace Events
{
    /// <summary>Published when an object of type T has unsaved changes.</summary>
    public class ChangedEvent<T>
    {
        public ChangedEvent(T changedObject)
        {
            ChangedObject = changedObject;
        }

        public T ChangedObject { get; }
    }
}
