namespace jalvoTra.ERPNote
{
    /// <summary>
    /// The colour category of a note; the value is the note's Category and the index of its
    /// picture in the note list's image list. New notes get Yellow.
    /// </summary>
    public enum ERPNoteColor
    {
        Blue = 0,
        Green = 1,
        Grey = 2,
        Orange = 3,
        Pink = 4,
        Yellow = 5
    }
}
