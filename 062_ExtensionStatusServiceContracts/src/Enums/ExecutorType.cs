/*
 * On/off action pairs numbered by declaration order: each ON value is even and its OFF value is
 * one higher, e.g. PAUSE_ON 2 and PAUSE_OFF 3.
 */
namespace ExtensionStatusService.Contracts.Enums
{
    public enum ExecutorType
    {
        DND_ON,
        DND_OFF,
        PAUSE_ON,
        PAUSE_OFF,
        CFWD_ON,
        CFWD_OFF,
        DUO_ON,
        DUO_OFF,
        NOC_ON,
        NOC_OFF
    }
}
