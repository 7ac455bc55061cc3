namespace DLLUctlNew
{
    /// <summary>
    /// Connection state of a block's extension: Undefined until it is known, Normal when the
    /// extension is online, noConnection when it is not.
    /// </summary>
    public enum State
    {
        Undefined,
        Normal,
        noConnection
    }
}
