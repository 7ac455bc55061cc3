namespace Mobiles.Presentation
{
    /// <summary>
    /// The change state of a presentation object: what a save has to do with it.
    /// </summary>
    public enum MobilesObjectState
    {
        Unchanged,
        Added,
        Modified,
        Deleted
    }
}
