namespace Events
{
    /// <summary>A callback without arguments (named by the shell's "using Action = Events.Action;").</summary>
    public delegate void Action();
}
