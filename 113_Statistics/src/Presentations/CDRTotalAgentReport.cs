/*
 * Holds one row of a per-agent total report: call counts in and out with answered, unanswered and
 * busy splits, the number, name and location, and text values for DND time, pause time and average
 * talk times. Each of the seventeen properties stores a new value only when it differs from its
 * backing field and then calls NotifyPropertyChanged, which raises PropertyChanged with the name
 * supplied by CallerMemberName. Display Order values 1 to 17 fix the column sequence and
 * DisplayName fixes the header text. The first twelve columns match CDRNumberOfCallReport in order
 * and headers, though some sizing units differ.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Attributes;

namespace Statistics.Presentations
{
    /// <summary>
    /// Implementing INotifyPropertyChanged lets a bound grid refresh a single cell when one value
    /// in an existing row changes.
    /// </summary>
    public class CDRTotalAgentReport : INotifyPropertyChanged
    {
        /// <summary>
        /// Counts are nullable so a missing figure stays empty instead of appearing as zero.
        /// </summary>
        private int? calls;
        private string number;
        private string name;
        private int? callIn;
        private int? callsOut;
        private string location;
        private int? answeredIn;
        private int? noAnswerIn;
        private int? busyIn;
        private int? answeredOut;
        private int? noAnswerOut;
        private int? busyOut;
        /// <summary>
        /// DND, pause and average talk times arrive as text; the class compares them as strings and
        /// does no time arithmetic, so totals or averages must be formatted before assignment.
        /// </summary>
        private string dndTime;
        private string pauseTime;
        private string avgTalkTime;
        private string avgTalkTimeIn;
        /// <summary>
        /// Backs AvgTalkTimeOut, the last column at order 17.
        /// </summary>
        private string avgTalkTimeOut;

        [Display(Order = 1)]
        [DisplayName("Calls")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        public int? Calls
        {
            get { return calls; }
            set
            {
                // Lifted equality on int?: null equals null and 3 equals 3, so those assignments
                // return early, but null to 0 counts as a change and raises the event.
                if (calls == value)
                    return;
                calls = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Number sizes to its header here, while Name and Location size to their cell contents.
        /// </summary>
        [Display(Order = 2)]
        [DisplayName("Number")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        public string Number
        {
            get { return number; }
            set
            {
                // String == compares content, not references, so reassigning an equal but separate
                // string raises no event; null and an empty string differ.
                if (number == value)
                    return;
                number = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 3)]
        [DisplayName("Name")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToCells)]
        public string Name
        {
            get { return name; }
            set
            {
                if (name == value)
                    return;
                name = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The property is CallIn but the header reads "Calls In"; bindings and PropertyChanged use
        /// the property name.
        /// </summary>
        [Display(Order = 4)]
        [DisplayName("Calls In")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        public int? CallIn
        {
            get { return callIn; }
            set
            {
                if (callIn == value)
                    return;
                callIn = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 5)]
        [DisplayName("Calls Out")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        public int? CallsOut
        {
            get { return callsOut; }
            set
            {
                if (callsOut == value)
                    return;
                callsOut = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 6)]
        [DisplayName("Location")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToCells)]
        public string Location
        {
            get { return location; }
            set
            {
                if (location == value)
                    return;
                location = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Orders 7 to 9 hold the inbound outcomes and 10 to 12 the outbound ones; nothing here
        /// ties their sum to CallIn or CallsOut.
        /// </summary>
        [Display(Order = 7)]
        [DisplayName("Answered In")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        public int? AnsweredIn
        {
            get { return answeredIn; }
            set
            {
                if (answeredIn == value)
                    return;
                answeredIn = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 8)]
        [DisplayName("No Answer In")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        public int? NoAnswerIn
        {
            get { return noAnswerIn; }
            set
            {
                // A repeated value, including null over null, leaves the field unchanged and
                // raises nothing.
                if (noAnswerIn == value)
                    return;
                noAnswerIn = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 9)]
        [DisplayName("Busy In")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        public int? BusyIn
        {
            get { return busyIn; }
            set
            {
                if (busyIn == value)
                    return;
                busyIn = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 10)]
        [DisplayName("Answered Out")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        public int? AnsweredOut
        {
            get { return answeredOut; }
            set
            {
                if (answeredOut == value)
                    return;
                answeredOut = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 11)]
        [DisplayName("No Answer Out")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        public int? NoAnswerOut
        {
            get { return noAnswerOut; }
            set
            {
                if (noAnswerOut == value)
                    return;
                noAnswerOut = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 12)]
        [DisplayName("Busy Out")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        public int? BusyOut
        {
            get { return busyOut; }
            set
            {
                if (busyOut == value)
                    return;
                busyOut = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Time columns begin at order 13, after all count columns, and size to their headers.
        /// </summary>
        [Display(Order = 13)]
        [DisplayName("DND Time")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        public string DndTime
        {
            get { return dndTime; }
            set
            {
                if (dndTime == value)
                    return;
                dndTime = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 14)]
        [DisplayName("Pause Time")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        public string PauseTime
        {
            get { return pauseTime; }
            set
            {
                if (pauseTime == value)
                    return;
                pauseTime = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// AvgTalkTime is stored independently of the In and Out averages; none is derived from the
        /// others here.
        /// </summary>
        [Display(Order = 15)]
        [DisplayName("Avg. Talk Time")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        public string AvgTalkTime
        {
            get { return avgTalkTime; }
            set
            {
                // The early return, as in every setter, keeps a refresh that reassigns the same
                // text from firing a change notification.
                if (avgTalkTime == value)
                    return;
                avgTalkTime = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 16)]
        [DisplayName("Avg. Talk Time In")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        public string AvgTalkTimeIn
        {
            get { return avgTalkTimeIn; }
            set
            {
                if (avgTalkTimeIn == value)
                    return;
                // Assigned before the event is raised, so listeners read the new value when it
                // fires.
                avgTalkTimeIn = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 17)]
        [DisplayName("Avg. Talk Time Out")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        public string AvgTalkTimeOut
        {
            get { return avgTalkTimeOut; }
            set
            {
                if (avgTalkTimeOut == value)
                    return;
                avgTalkTimeOut = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Protected, so a subclass can raise the event for a property it computes; calling it
        /// without an argument from a setter sends that setter's property name.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Handlers run synchronously inside the setter, after the field has been updated.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
