/*
 * Holds one row of a per-number call duration report for display: a total call count, the number
 * and name, inbound and outbound counts, average inbound and outbound call times and a location.
 * Each property setter compares the new value with its backing field and, only when they differ,
 * stores it and calls NotifyPropertyChanged, which raises PropertyChanged with the property's name
 * so a bound view can refresh. The attributes on each property set its column order, header text,
 * read-only marking and sizing unit.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Attributes;

namespace Statistics.Presentations
{
    public class CDRCallDurationReport : INotifyPropertyChanged
    {
        private int calls;
        private string number;
        private string name;
        /// <summary>
        /// Nullable, so a row can leave the inbound and outbound counts empty instead of showing
        /// zero.
        /// </summary>
        private int? callsIn;
        private int? callsOut;
        /// <summary>
        /// The averages are kept as text, so any duration formatting happens before they are
        /// assigned; the setter only compares the strings by value.
        /// </summary>
        private string averageCallTimeIn;
        private string averageCallTimeOut;
        private string location;

        [Display(Order = 1)]
        [DisplayName("Calls")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        public int Calls
        {
            get { return calls; }
            set
            {
                // Skipping equal values keeps repeated assignments from raising PropertyChanged;
                // for example, setting Calls to 5 twice raises the event once.
                if (calls == value)
                    return;
                calls = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 2)]
        [DisplayName("Number")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        public string Number
        {
            get { return number; }
            set
            {
                if (number == value)
                    return;
                number = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Name and Location size to their cell contents, while the other columns size to their
        /// headers.
        /// </summary>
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
        public int? CallsIn
        {
            get { return callsIn; }
            set
            {
                // The lifted comparison treats null and null as equal but null and 0 as different,
                // so replacing an empty count with 0 still raises the event.
                if (callsIn == value)
                    return;
                callsIn = value;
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
        [DisplayName("Avg. Call Time In")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        public string AverageCallTimeIn
        {
            get { return averageCallTimeIn; }
            set
            {
                if (averageCallTimeIn == value)
                    return;
                averageCallTimeIn = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 7)]
        [DisplayName("Avg. Call Time Out")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        public string AverageCallTimeOut
        {
            get { return averageCallTimeOut; }
            set
            {
                if (averageCallTimeOut == value)
                    return;
                averageCallTimeOut = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 8)]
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
        /// CallerMemberName fills propertyName with the calling setter's property name, so the
        /// setters pass nothing; the null-conditional call makes raising with no subscribers a
        /// no-op.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
