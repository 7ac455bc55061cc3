namespace jalvano.Snom
{
    /// <summary>
    /// The MAC address and URL test dialog, as the Snom registration screen names it.
    /// </summary>
    public class SnomMacAndIpTestForm : frmGigasetMacAndIPTest
    {
    }
}
