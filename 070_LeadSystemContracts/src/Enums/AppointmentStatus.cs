/*
 * Appointment states; UNKNOWN is value 0, so an unset Status reads UNKNOWN.
 */
namespace LeadSystem.Contracts.Enums
{
    /// <summary>
    /// appointment status
    /// </summary>
    public enum AppointmentStatus
    {
        UNKNOWN,
        PLANNED,
        HELD,
        REBOOKED,
        CANCELED
    }
}
