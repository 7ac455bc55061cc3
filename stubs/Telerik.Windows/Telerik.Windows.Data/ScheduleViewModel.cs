// Stand-in for Telerik's WPF controls: the schedule view's appointment model and read-only
// rules, plain classes with no WPF dependency so that view models using appointments load where
// WPF is absent.
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Telerik.Windows.Controls.ScheduleView
{
    public interface IOccurrence
    {
        DateTime Start { get; set; }

        DateTime End { get; set; }
    }

    public interface IAppointment : IOccurrence
    {
        string Subject { get; set; }

        IAppointment Copy();

        void CopyFrom(IAppointment other);
    }

    /// <summary>
    /// An appointment. Its values live in a storage object: the appointment itself, or the one
    /// given by Storage&lt;T&gt;.
    /// </summary>
    public class Appointment : IAppointment, INotifyPropertyChanged
    {
        private DateTime start;
        private DateTime end;
        private string subject;
        private string body;
        private string location;
        private string url;

        public event PropertyChangedEventHandler PropertyChanged;

        public DateTime Start
        {
            get { return Storage<Appointment>().start; }
            set { Storage<Appointment>().start = value; OnPropertyChanged(nameof(Start)); }
        }

        public DateTime End
        {
            get { return Storage<Appointment>().end; }
            set { Storage<Appointment>().end = value; OnPropertyChanged(nameof(End)); }
        }

        public string Subject
        {
            get { return Storage<Appointment>().subject; }
            set { Storage<Appointment>().subject = value; OnPropertyChanged(nameof(Subject)); }
        }

        public string Body
        {
            get { return Storage<Appointment>().body; }
            set { Storage<Appointment>().body = value; OnPropertyChanged(nameof(Body)); }
        }

        public string Location
        {
            get { return Storage<Appointment>().location; }
            set { Storage<Appointment>().location = value; OnPropertyChanged(nameof(Location)); }
        }

        public string Url
        {
            get { return Storage<Appointment>().url; }
            set { Storage<Appointment>().url = value; OnPropertyChanged(nameof(Url)); }
        }

        public virtual IAppointment Copy()
        {
            var copy = new Appointment();
            copy.CopyFrom(this);
            return copy;
        }

        /// <summary>
        /// This copies only Start, End and Subject, plus Body, Location and Url when the source is
        /// an Appointment. Telerik's appointments also copy values such as the all-day flag, time
        /// zone, recurrence rule and resources, which this stub lacks.
        /// </summary>
        public virtual void CopyFrom(IAppointment other)
        {
            Start = other.Start;
            End = other.End;
            Subject = other.Subject;
            if (other is Appointment appointment)
            {
                Body = appointment.Body;
                Location = appointment.Location;
                Url = appointment.Url;
            }
        }

        /// <summary>
        /// The object holding this appointment's values.
        /// </summary>
        protected T Storage<T>() where T : Appointment
        {
            // The storage is always this appointment itself. Telerik's AppointmentBase keeps a
            // separate copy through IEditableObject while an edit is pending; no such copy exists
            // here. A T this object is not an instance of throws InvalidCastException.
            return (T)this;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            OnPropertyChanged(((MemberExpression)property.Body).Member.Name);
        }
    }

    /// <summary>
    /// A span of time in the schedule.
    /// </summary>
    public class Slot
    {
        public Slot(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }

        public DateTime Start { get; }

        public DateTime End { get; }
    }

    public interface IReadOnlySettings
    {
        bool IsReadOnly { get; }
    }

    /// <summary>
    /// Decides which appointments and slots may be changed; by default all may unless the
    /// settings are read-only.
    /// </summary>
    public class ReadOnlyBehavior
    {
        public virtual bool CanSaveAppointment(IReadOnlySettings readOnlySettings, IOccurrence occurrence)
        {
            return !readOnlySettings.IsReadOnly;
        }

        public virtual bool CanEditAppointment(IReadOnlySettings readOnlySettings, IOccurrence occurrence)
        {
            return !readOnlySettings.IsReadOnly;
        }

        public virtual bool CanDragAppointment(IReadOnlySettings readOnlySettings, IOccurrence occurrence)
        {
            return !readOnlySettings.IsReadOnly;
        }

        public virtual bool CanResizeAppointment(IReadOnlySettings readOnlySettings, IOccurrence occurrence)
        {
            return !readOnlySettings.IsReadOnly;
        }

        public virtual bool CanDeleteAppointment(IReadOnlySettings readOnlySettings, IOccurrence occurrence)
        {
            return !readOnlySettings.IsReadOnly;
        }

        public virtual bool CanEditSlot(IReadOnlySettings readOnlySettings, Slot slot)
        {
            return !readOnlySettings.IsReadOnly;
        }
    }
}
