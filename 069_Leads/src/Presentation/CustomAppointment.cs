/*
 * Extends the Telerik ScheduleView Appointment with four extra values: an appointment id, a lead
 * id, an employee and a status name. Each property reads and writes its field on the object
 * returned by Storage<CustomAppointment>() rather than on this instance. It raises the base
 * class's property-changed notification only when the value differs. Copy and CopyFrom carry the
 * four extra values along with the base data, so a copy made by Copy keeps them.
 */
using Telerik.Windows.Controls.ScheduleView;

namespace Leads.Presentation
{
    public class CustomAppointment : Appointment
    {
        private int appointmentId;
        public int AppointmentId
        {
            get { return this.Storage<CustomAppointment>().appointmentId; }
            set
            {
                // Fetching the storage object once keeps the comparison and the write on the same
                // object.
                var storage = this.Storage<CustomAppointment>();
                if (storage.appointmentId != value)
                {
                    storage.appointmentId = value;
                    // The lambda form names the property for the notification without a string
                    // literal.
                    this.OnPropertyChanged(() => this.AppointmentId);
                }
            }
        }

        private int leadId;
        public int LeadId
        {
            get { return this.Storage<CustomAppointment>().leadId; }
            set
            {
                var storage = this.Storage<CustomAppointment>();
                if (storage.leadId != value)
                {
                    storage.leadId = value;
                    this.OnPropertyChanged(() => this.LeadId);
                }
            }
        }

        private string employee;
        public string Employee
        {
            get { return this.Storage<CustomAppointment>().employee; }
            set
            {
                var storage = this.Storage<CustomAppointment>();
                if (storage.employee != value)
                {
                    storage.employee = value;
                    this.OnPropertyChanged(() => this.Employee);
                }
            }
        }

        private string statusName;
        public string StatusName
        {
            get { return this.Storage<CustomAppointment>().statusName; }
            set
            {
                var storage = this.Storage<CustomAppointment>();
                if (storage.statusName != value)
                {
                    storage.statusName = value;
                    this.OnPropertyChanged(() => this.StatusName);
                }
            }
        }


        /// <summary>
        /// Copy creates a fresh instance and fills it through CopyFrom, so both the extra values
        /// and the base values reach the copy.
        /// </summary>
        public override IAppointment Copy()
        {
            CustomAppointment apt = new CustomAppointment();
            apt.CopyFrom(this);
            return apt;
        }

        public override void CopyFrom(IAppointment other)
        {
            // If other is a plain IAppointment and not a CustomAppointment, its extra values are
            // skipped, and this instance keeps its own four values.
            CustomAppointment customSchedule = other as CustomAppointment;
            if (customSchedule != null)
            {
                this.Employee = customSchedule.Employee;
                this.AppointmentId = customSchedule.AppointmentId;
                this.LeadId = customSchedule.LeadId;
                this.StatusName = customSchedule.StatusName;
            }
            // This runs in both cases, so standard appointment data is copied even when other is
            // not a CustomAppointment.
            base.CopyFrom(other);
        }
    }
}
