/*
 * Locks a Telerik schedule view into full read-only mode. Each override ignores the read-only
 * settings and the occurrence or slot passed in, and returns false, so saving, editing, dragging,
 * resizing and deleting appointments are all refused, and so is editing slots.
 */
using Telerik.Windows.Controls.ScheduleView;

namespace Leads.Behaviors
{
    public class CustomReadOnlyBehavior : ReadOnlyBehavior
    {
        public override bool CanSaveAppointment(IReadOnlySettings readOnlySettings, IOccurrence occurrence)
        {
            return false;
        }
        public override bool CanEditAppointment(IReadOnlySettings readOnlySettings, IOccurrence occurrence)
        {
            return false;
        }

        public override bool CanDragAppointment(IReadOnlySettings readOnlySettings, IOccurrence occurrence)
        {
            return false;
        }

        public override bool CanResizeAppointment(IReadOnlySettings readOnlySettings, IOccurrence occurrence)
        {
            return false;
        }

        public override bool CanDeleteAppointment(IReadOnlySettings readOnlySettings, IOccurrence occurrence)
        {
            return false;
        }

        /// <summary>
        /// Slots are refused too, not just appointments.
        /// </summary>
        public override bool CanEditSlot(IReadOnlySettings readOnlySettings, Slot slot)
        {
            return false;
        }

    }
}
