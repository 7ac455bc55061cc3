namespace Events.Enums
{
    /// <summary>
    /// Where the mobile details pane sits. The shell casts its stored DetailsPosition to this enum
    /// (0 right, 1 left, 2 top, 3 bottom).
    /// </summary>
    public enum MobileDetailsLocation
    {
        Right = 0,
        Left = 1,
        Top = 2,
        Bottom = 3
    }
}
