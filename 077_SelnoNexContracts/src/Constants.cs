namespace SelnoNex.Contracts
{
    /// <summary>
    /// Shared SelnoNex constants. Callers import it with "using static".
    /// </summary>
    public static class Constants
    {
    }
}
