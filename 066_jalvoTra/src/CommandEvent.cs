namespace jalvoTra
{
    /// <summary>
    /// When a program's stored commands run (see Rad3Program.LoadAndExecuteCommands).
    /// </summary>
    public enum CommandEvent : int
    {
        BeforeOpen = 1,
        AfterOpen = 2
    }
}
