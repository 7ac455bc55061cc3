/*
 * A bindable row for a mobile's caller id schedule. Every setter ignores an equal value and
 * otherwise calls NotifyPropertyChanged with its own name. That method raises PropertyChanged and
 * then, for an Unchanged schedule, sets ObjectState to Modified; the ObjectState setter in turn
 * announces ObjectState and the derived ObjectStateImage. The Display attributes order the grid
 * columns, with the state icon first, and hide ObjectState, MobileId, Mobiles and StartTime from
 * generated columns.
 */
using Mobiles.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Layout;

namespace MobileCIDPlanner.Presentations
{
    /// <summary>
    /// One caller id schedule of a mobile as the list grid and the edit dialog show it. The
    /// schedule fields carry the names of MobileScheduleDTO so AutoMapper maps them both ways;
    /// Mobiles, MobileNumber and StartTimeFormatted are filled by the list view model. Any setter
    /// moves an Unchanged schedule to Modified, so ObjectState is reset after filling it.
    /// </summary>
    public class MobileSchedule : INotifyPropertyChanged
    {
        /// <summary>
        /// New instances start Unchanged; the state only moves through the ObjectState setter,
        /// either directly or through NotifyPropertyChanged.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;
        private int id;
        private int mobileId;
        private string mobileNumber;
        private List<MobileSimpleDTO> mobiles;
        private string title;
        private string callerId;
        private string startTime;
        /// <summary>
        /// Nothing in this class keeps StartTimeFormatted and StartTime in step, so setting one
        /// leaves the other as it was.
        /// </summary>
        private TimeSpan? startTimeFormatted;
        /// <summary>
        /// Not nullable, so a schedule that never got a start date holds DateTime.MinValue.
        /// </summary>
        private DateTime startDate;
        private DateTime? endDate;
        private bool monday;
        private bool tuesday;
        private bool wednesday;
        private bool thursday;
        private bool friday;
        private bool saturday;
        private bool sunday;

        /// <summary>
        /// Hidden from generated columns; the grid shows the state through ObjectStateImage
        /// instead.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get { return objectState; }
            set
            {
                if (objectState == value)
                    return;
                objectState = value;
                // Both names raised here are excluded from the state check in
                // NotifyPropertyChanged, so a state change never triggers a further state change.
                NotifyPropertyChanged();
                // ObjectStateImage is computed from ObjectState, so it is announced on every state
                // change for the icon to refresh.
                NotifyPropertyChanged(nameof(ObjectStateImage));
            }
        }

        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                // Pack URI into the WpfControls assembly's resources; each state appends its own
                // image file name.
                string path = "pack://application:,,,/WpfControls;component/Images/";
                switch (ObjectState)
                {
                    case ObjectState.Modified: return path + "Modified.png";
                    case ObjectState.Added: return path + "Added.png";
                    case ObjectState.Deleted: return path + "Deleted.png";
                    // Unchanged, or any other value, has no icon, which leaves the cell empty.
                    default: return null;
                }
            }
        }

        /// <summary>
        /// 0 until the service has stored the schedule.
        /// </summary>
        [DisplayName("Id")]
        [ReadOnly(true)]
        public int Id
        {
            get { return id; }
            set
            {
                // Id is tracked like the other fields: assigning the stored id to an Unchanged
                // schedule after a create leaves it Modified until ObjectState is reset.
                if (id == value)
                    return;
                id = value;
                NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        public int MobileId
        {
            get { return mobileId; }
            set
            {
                // Changing MobileId does not touch MobileNumber here; the shown number stays as it
                // was until it is set separately.
                if (mobileId == value)
                    return;
                mobileId = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The number of the mobile MobileId points at, looked up in Mobiles by the list view model.
        /// </summary>
        [Display(Order = 2)]
        [DisplayName("Mobile")]
        [ReadOnly(true)]
        public string MobileNumber
        {
            get { return mobileNumber; }
            set
            {
                if (mobileNumber == value)
                    return;
                mobileNumber = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The mobiles the edit dialog offers for MobileId.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public List<MobileSimpleDTO> Mobiles
        {
            get { return mobiles; }
            set
            {
                // Reference comparison: a new list holding the same mobiles still notifies and, on
                // an Unchanged schedule, marks it Modified, since Mobiles is not excluded from
                // tracking.
                if (mobiles == value)
                    return;
                mobiles = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 3)]
        [DisplayName("Title")]
        public string Title
        {
            get { return title; }
            set
            {
                if (title == value)
                    return;
                title = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 4)]
        [DisplayName("Caller")]
        public string CallerId
        {
            get { return callerId; }
            set
            {
                if (callerId == value)
                    return;
                callerId = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The start time as the service keeps it ("HH:mm"); StartTimeFormatted is the edited form.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public string StartTime
        {
            get { return startTime; }
            set
            {
                if (startTime == value)
                    return;
                startTime = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 5)]
        [DisplayName("Start time")]
        public TimeSpan? StartTimeFormatted
        {
            get { return startTimeFormatted; }
            set
            {
                // Nullable comparison: setting null over null, or the same TimeSpan again, returns
                // early without marking the schedule Modified.
                if (startTimeFormatted == value)
                    return;
                startTimeFormatted = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 6)]
        [DisplayName("Start date")]
        public DateTime StartDate
        {
            get { return startDate; }
            set
            {
                // DateTime equality compares ticks and ignores Kind, so the same clock value with
                // a different Kind counts as unchanged.
                if (startDate == value)
                    return;
                startDate = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 7)]
        [DisplayName("End date")]
        public DateTime? EndDate
        {
            get { return endDate; }
            set
            {
                // Nullable, unlike StartDate; the == on DateTime? treats two nulls as equal, so
                // clearing an already empty end date raises nothing.
                if (endDate == value)
                    return;
                endDate = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Each weekday is its own flag and column; any combination, including none at all, is
        /// accepted here.
        /// </summary>
        [Display(Order = 8)]
        [DisplayName("Monday")]
        public bool Monday
        {
            get { return monday; }
            set
            {
                if (monday == value)
                    return;
                monday = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 9)]
        [DisplayName("Tuesday")]
        public bool Tuesday
        {
            get { return tuesday; }
            set
            {
                if (tuesday == value)
                    return;
                tuesday = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 10)]
        [DisplayName("Wednesday")]
        public bool Wednesday
        {
            get { return wednesday; }
            set
            {
                if (wednesday == value)
                    return;
                wednesday = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 11)]
        [DisplayName("Thursday")]
        public bool Thursday
        {
            get { return thursday; }
            set
            {
                if (thursday == value)
                    return;
                thursday = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 12)]
        [DisplayName("Friday")]
        public bool Friday
        {
            get { return friday; }
            set
            {
                if (friday == value)
                    return;
                friday = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 13)]
        [DisplayName("Saturday")]
        public bool Saturday
        {
            get { return saturday; }
            set
            {
                if (saturday == value)
                    return;
                saturday = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 14)]
        [DisplayName("Sunday")]
        public bool Sunday
        {
            get { return sunday; }
            set
            {
                if (sunday == value)
                    return;
                sunday = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Raises PropertyChanged; any name but ObjectState and ObjectStateImage then moves an
        /// Unchanged schedule to Modified. Added and Deleted schedules keep their state.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The event goes out before the state check, so a handler still sees the old
            // ObjectState; setting Title on an Unchanged schedule raises Title, then ObjectState,
            // then ObjectStateImage.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // Comparing against nameof keeps this check in step if the properties are renamed.
            if (propertyName != nameof(ObjectState) && propertyName != nameof(ObjectStateImage) && ObjectState == ObjectState.Unchanged)
            {
                ObjectState = ObjectState.Modified;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
