/*
 * Gives phone actions numeric codes, mostly off/on pairs, with 2 unused; the aliases below reuse
 * these codes, so they compare equal.
 */
namespace jalvoTra
{
    public enum PhoneAction
    {
        DNDOff = 1,
        DNDOn = 3,
        PauseOff = 4,
        PauseOn = 5,
        CallForwardOff = 6,
        CallForwardOn = 7,
        NOCOff = 8,
        NOCOn = 9,
        /// <summary>
        /// Unlike the pairs above, dual call's on code comes before its off code.
        /// </summary>
        DualCallOn = 10,
        DualCallOff = 11,
        // Names used by ExtensionActionScheduleHandler for the same actions.
        DisableDNDOnPhone = DNDOff,
        EnableDNDOnPhone = DNDOn,
        Resume = PauseOff,
        Pause = PauseOn,
        DisableCFAOnPhone = CallForwardOff,
        EnableDualcallOnPhone = DualCallOn,
        DisableDualcallOnPhone = DualCallOff
    }
}
