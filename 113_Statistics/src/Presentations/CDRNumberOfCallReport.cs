/*
 * Holds one row of a per-number call count report: totals, identity and location, then inbound and
 * outbound counts split into answered, unanswered and busy. All twelve properties follow one
 * pattern: the setter returns early when the value equals its backing field, otherwise stores it
 * and calls NotifyPropertyChanged, whose caller-name parameter supplies the property name for
 * PropertyChanged. Display Order values 1 to 12 set the column sequence, and DisplayName sets each
 * header.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Attributes;

namespace Statistics.Presentations
{
    /// <summary>
    /// Implementing INotifyPropertyChanged lets a grid bound to a collection of these rows see
    /// single cell updates after a row is added.
    /// </summary>
    public class CDRNumberOfCallReport : INotifyPropertyChanged
    {
        /// <summary>
        /// All counts are nullable, so any of them can be left empty rather than shown as zero.
        /// </summary>
        private int? calls;
        private string number;
        private string name;
        /// <summary>
        /// Backs CallIn, whose header reads "Calls In"; the property name is what CallerMemberName
        /// passes to PropertyChanged, so bindings must use CallIn.
        /// </summary>
        private int? callIn;
        private int? callsOut;
        private string location;
        /// <summary>
        /// The answered, no-answer and busy counts for each direction are stored separately;
        /// nothing here checks that they add up to CallIn or CallsOut.
        /// </summary>
        private int? answeredIn;
        private int? noAnswerIn;
        private int? busyIn;
        private int? answeredOut;
        private int? noAnswerOut;
        private int? busyOut;

        [Display(Order = 1)]
        [DisplayName("Calls")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        public int? Calls
        {
            get { return calls; }
            set
            {
                // Lifted equality on int? means assigning null over null or 4 over 4 returns early
                // without an event, while null to 0 raises it.
                if (calls == value)
                    return;
                calls = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Number and Name size to their cell contents; Location and the count columns size to
        /// their headers.
        /// </summary>
        [Display(Order = 2)]
        [DisplayName("Number")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToCells)]
        public string Number
        {
            get { return number; }
            set
            {
                // String equality here compares contents, so assigning an equal string built
                // elsewhere raises no event.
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
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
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
        /// The inbound breakdown takes orders 7 to 9 and is followed by the outbound breakdown at
        /// orders 10 to 12.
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
                // Same early-return rule as the other counts: a repeated value leaves the field
                // and listeners untouched.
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
        /// CallerMemberName substitutes the setter's property name at compile time, and the
        /// null-conditional invoke skips raising when no handler is attached.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raised once per effective change, on the thread that ran the setter.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
