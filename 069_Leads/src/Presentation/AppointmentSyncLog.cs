/*
 * Holds one appointment synchronisation log entry for display in a grid. It carries counts of
 * appointments fetched, valid, created and updated, the time of the last appointment update, and
 * the time the entry was created. Each setter ignores a value equal to the current one, stores the
 * new value and raises PropertyChanged through NotifyPropertyChanged. Unlike the editable row
 * classes there is no ObjectState here, so setting values never marks the entry as edited. Every
 * shown column is read-only, Display orders 1 to 7 set the column sequence, and WLOperatorId is
 * left out of the generated columns.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls;
using WpfControls.Attributes;

namespace Leads.Presentation
{
    public class AppointmentSyncLog : INotifyPropertyChanged
    {
        private int id;

        [Display(Order = 1)]
        [DisplayName("Id"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto), ReadOnly(true)]
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                // Equal values return early, so assigning the same data again raises no notices.
                if (this.id == value)
                    return;

                this.id = value;

                NotifyPropertyChanged();
            }
        }

        private int wlOperatorId;

        /// <summary>
        /// Kept on the object but not generated as a column, so it has no Display order.
        /// </summary>
        [Display(AutoGenerateField = false)]
        [DisplayName("WLOperator Id"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto), ReadOnly(true)]
        public int WLOperatorId
        {
            get
            {
                return wlOperatorId;
            }
            set
            {
                if (this.wlOperatorId == value)
                    return;

                this.wlOperatorId = value;

                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// First of the four appointment counts; fetched, valid, created and updated take display
        /// orders 2 to 5.
        /// </summary>
        private int appointmentFetched;

        [Display(Order = 2)]
        [DisplayName("Appointments Fetched"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto), ReadOnly(true)]
        public int AppointmentFetched
        {
            get
            {
                return appointmentFetched;
            }
            set
            {
                if (this.appointmentFetched == value)
                    return;

                this.appointmentFetched = value;

                NotifyPropertyChanged();
            }
        }

        private int appointmentValid;

        [Display(Order = 3)]
        [DisplayName("Appointments Valid"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto), ReadOnly(true)]
        public int AppointmentValid
        {
            get
            {
                return appointmentValid;
            }
            set
            {
                if (this.appointmentValid == value)
                    return;

                this.appointmentValid = value;

                NotifyPropertyChanged();
            }
        }

        private int appointmentCreated;

        [Display(Order = 4)]
        [DisplayName("Appointments Created"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto), ReadOnly(true)]
        public int AppointmentCreated
        {
            get
            {
                return appointmentCreated;
            }
            set
            {
                if (this.appointmentCreated == value)
                    return;

                this.appointmentCreated = value;

                NotifyPropertyChanged();
            }
        }

        private int appointmentUpdated;

        [Display(Order = 5)]
        [DisplayName("Appointments Updated"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto), ReadOnly(true)]
        public int AppointmentUpdated
        {
            get
            {
                return appointmentUpdated;
            }
            set
            {
                if (this.appointmentUpdated == value)
                    return;

                this.appointmentUpdated = value;

                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Backing field for LastAppointmentUpdated, read and written only by that property.
        /// </summary>
        private DateTime aastAppointmentUpdated;

        [Display(Order = 6)]
        [DisplayName("Appointments Last Updated"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto), ReadOnly(true)]
        public DateTime LastAppointmentUpdated
        {
            get
            {
                return aastAppointmentUpdated;
            }
            set
            {
                if (this.aastAppointmentUpdated == value)
                    return;

                this.aastAppointmentUpdated = value;

                NotifyPropertyChanged();
            }
        }

        private DateTime created;

        [Display(Order = 7)]
        [DisplayName("Created"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto), ReadOnly(true)]
        public DateTime Created
        {
            get 
            {
                return created; 
            }
            set
            {
                if (this.created == value)
                    return;

                this.created = value;

                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Raised by NotifyPropertyChanged after every setter call that stores a new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A plain notifier: it raises PropertyChanged with the calling property's name, which
        /// CallerMemberName supplies when no name is passed, and does nothing else.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The null-conditional call skips raising the event when no handler is attached.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
