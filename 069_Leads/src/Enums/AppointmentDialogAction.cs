/*
 * Choices the appointment dialog can report back to its caller.
 */
namespace Leads.Enums
{
    public enum AppointmentDialogAction
    {
        NOTHING, OPEN_LEAD, RESCHEDULE, CANCEL
    }
}
