namespace jalvoTra.SoundfileManager
{
    /// <summary>
    /// Kind of sound file operation; the name is shown in the operation list.
    /// </summary>
    public enum SoundFileEventType
    {
        Copy,
        Move,
        Overwrite,
        MoveAndOvewrite,
        /// <summary>Changes the language of a file in place.</summary>
        Update
    }
}
