namespace elbeLix
{
    /// <summary>
    /// Handler for events that report an old and a new value.
    /// </summary>
    public delegate void OldNewEventHandler<T>(object sender, OldNewEventArgs<T> e);
}
