namespace Events
{
    /// <summary>Published after an object of type T has been deleted.</summary>
    public class DeletedEvent<T>
    {
        public DeletedEvent(T deletedObject)
        {
            DeletedObject = deletedObject;
        }

        public T DeletedObject { get; }
    }
}
