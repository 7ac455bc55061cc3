namespace DLLUctlNew
{
    /// <summary>
    /// The Uctl block as placed on the NAS views' panels, whose layout is saved by extension and
    /// position.
    /// </summary>
    public class UctlNAS : Uctl
    {
    }
}
