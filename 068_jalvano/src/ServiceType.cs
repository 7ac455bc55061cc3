namespace jalvano
{
    /// <summary>
    /// The type Program hands the shell as its service type (kept in RadMain.ServiceType). The
    /// shell only keeps it: no part reads members of it.
    /// </summary>
    public class ServiceType
    {
    }
}
