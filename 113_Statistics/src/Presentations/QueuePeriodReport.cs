/*
 * Holds one row of queue statistics for a whole period rather than one month, so the row has no
 * Date. It carries call counts, service level, preformatted durations, outcome counters, custom
 * service-level figures and the queue identity. Each property setter stores a changed value and
 * raises PropertyChanged under its own name through NotifyPropertyChanged. When the new value
 * equals the stored one, the setter skips both the store and the event. Attributes declare column
 * order, header text, width mode and a read-only flag, and the class itself computes nothing.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Attributes;

namespace Statistics.Presentations
{
    /// <summary>
    /// Raises PropertyChanged so bound views can refresh. The values are independent, so changing a
    /// count leaves every percentage and the service level as they were.
    /// </summary>
    public class QueuePeriodReport : INotifyPropertyChanged
    {
        /// <summary>
        /// Counts are doubles, apart from exitempty, which is a nullable int.
        /// </summary>
        private double calls;
        private double answeredCalls;
        private double serviceLevel;
        private string averageCalltime;
        /// <summary>
        /// The duration strings arrive already formatted. Comparisons in their setters work on the
        /// text.
        /// </summary>
        private string averageHoldtime;
        private string maxHoldtime;
        private string averageAbandonedHoldtime;
        private string averageExitHoldtime;
        private double abandoned;
        /// <summary>
        /// Nullable int, unlike the double counters around it, so this one value can be absent for
        /// a period.
        /// </summary>
        private int? exitempty;
        private double timeOut;
        private double transfers;
        private double exitWithKey;
        private double extracted;
        private double callsUnderCustomServiceLevel;
        /// <summary>
        /// The percentage fields stand alone. Nothing here checks that they match their counts or
        /// that each pair adds up to anything.
        /// </summary>
        private double callsUnderCustomServiceLevelInPercent;
        private double callsOverCustomServiceLevel;
        private double callsOverCustomServiceLevelInPercent;
        /// <summary>
        /// Queue identity for the row. The extension may be null.
        /// </summary>
        private decimal? queueExtension;
        private string queueName;
        
        /// <summary>
        /// Calls is the only numbered column here with no DisplayViewLength. The order starts with
        /// the call count because the period report has no Date column, and AnsweredCalls comes
        /// before ServiceLevel, the reverse of the monthly report.
        /// </summary>
        [Display(Order = 1)]
        [DisplayName("Calls")]
        [ReadOnly(true)]
        public double Calls
        {
            get => this.calls;
            set
            {
                // Skipping equal values avoids needless refreshes. A NaN still fails the == test
                // against itself, so assigning NaN always raises the event.
                if (this.calls == value) return;
                this.calls = value;
                this.NotifyPropertyChanged();
            }
        }

        [Display(Order = 2)]
        [DisplayName("Answ. Calls")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public double AnsweredCalls
        {
            get => this.answeredCalls;
            set
            {
                if (this.answeredCalls == value) return;
                this.answeredCalls = value;
                this.NotifyPropertyChanged();
            }
        }

        [Display(Order = 3)]
        [DisplayName("Service Level")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public double ServiceLevel
        {
            get => this.serviceLevel;
            set
            {
                if (this.serviceLevel == value) return;
                this.serviceLevel = value;
                this.NotifyPropertyChanged();
            }
        }

        [Display(Order = 4)]
        [DisplayName("Avg. Calltime")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public string AverageCalltime
        {
            get => this.averageCalltime;
            set
            {
                // String equality here is by content, not by reference. A null and an empty string
                // differ, so moving between them notifies listeners.
                if (this.averageCalltime == value) return;
                this.averageCalltime = value;
                this.NotifyPropertyChanged();
            }
        }

        [Display(Order = 5)]
        [DisplayName("Avg. Holdtime")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public string AverageHoldtime
        {
            get => this.averageHoldtime;
            set
            {
                if (this.averageHoldtime == value) return;
                this.averageHoldtime = value;
                this.NotifyPropertyChanged();
            }
        }

        [Display(Order = 6)]
        [DisplayName("Max Holdtime")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public string MaxHoldtime
        {
            get => this.maxHoldtime;
            set
            {
                if (this.maxHoldtime == value) return;
                this.maxHoldtime = value;
                this.NotifyPropertyChanged();
            }
        }
        
        [Display(Order = 7)]
        [DisplayName("Avg. Aban. Holdtime")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public string AverageAbandonedHoldtime
        {
            get => this.averageAbandonedHoldtime;
            set
            {
                if (this.averageAbandonedHoldtime == value) return;
                this.averageAbandonedHoldtime = value;
                this.NotifyPropertyChanged();
            }
        }
        
        [Display(Order = 8)]
        [DisplayName("Avg. Exit Holdtime")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public string AverageExitHoldtime
        {
            get => this.averageExitHoldtime;
            set
            {
                if (this.averageExitHoldtime == value) return;
                this.averageExitHoldtime = value;
                this.NotifyPropertyChanged();
            }
        }
        
        [Display(Order = 9)]
        [DisplayName("Abandoned")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public double Abandoned
        {
            get => this.abandoned;
            set
            {
                if (this.abandoned == value) return;
                this.abandoned = value;
                this.NotifyPropertyChanged();
            }
        }
        
        /// <summary>
        /// Shown as No members in queue. Its int? type lets the column be empty, while the monthly
        /// report uses a double under the header Exit empty queue.
        /// </summary>
        [Display(Order = 10)]
        [DisplayName("No members in queue")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public int? Exitempty
        {
            get => this.exitempty;
            set
            {
                // The lifted == on int? treats two nulls as equal and treats null against any
                // number, zero included, as different. A change between null and 0 therefore
                // raises an event.
                if (this.exitempty == value) return;
                this.exitempty = value;
                this.NotifyPropertyChanged();
            }
        }
        
        [Display(Order = 11)]
        [DisplayName("Time Out")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public double TimeOut
        {
            get => this.timeOut;
            set
            {
                if (this.timeOut == value) return;
                this.timeOut = value;
                this.NotifyPropertyChanged();
            }
        }
        
        [Display(Order = 12)]
        [DisplayName("Transfers")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public double Transfers
        {
            get => this.transfers;
            set
            {
                if (this.transfers == value) return;
                this.transfers = value;
                this.NotifyPropertyChanged();
            }
        }
        
        [Display(Order = 13)]
        [DisplayName("Exit With Key")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public double ExitWithKey
        {
            get => this.exitWithKey;
            set
            {
                if (this.exitWithKey == value) return;
                this.exitWithKey = value;
                this.NotifyPropertyChanged();
            }
        }
        
        [Display(Order = 14)]
        [DisplayName("Extracted")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public double Extracted
        {
            get => this.extracted;
            set
            {
                if (this.extracted == value) return;
                this.extracted = value;
                this.NotifyPropertyChanged();
            }
        }
        
        /// <summary>
        /// Orders 15 to 18 are the custom service-level figures: a count and a percentage for calls
        /// under the threshold, then the same for calls over it.
        /// </summary>
        [Display(Order = 15)]
        [DisplayName("Calls under custom service level")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public double CallsUnderCustomServiceLevel
        {
            get => this.callsUnderCustomServiceLevel;
            set
            {
                if (this.callsUnderCustomServiceLevel == value) return;
                this.callsUnderCustomServiceLevel = value;
                this.NotifyPropertyChanged();
            }
        }
        
        [Display(Order = 16)]
        [DisplayName("Calls under custom service level %")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public double CallsUnderCustomServiceLevelInPercent
        {
            get => this.callsUnderCustomServiceLevelInPercent;
            set
            {
                if (this.callsUnderCustomServiceLevelInPercent == value) return;
                this.callsUnderCustomServiceLevelInPercent = value;
                this.NotifyPropertyChanged();
            }
        }
        
        [Display(Order = 17)]
        [DisplayName("Calls over custom service level")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public double CallsOverCustomServiceLevel
        {
            get => this.callsOverCustomServiceLevel;
            set
            {
                if (this.callsOverCustomServiceLevel == value) return;
                this.callsOverCustomServiceLevel = value;
                this.NotifyPropertyChanged();
            }
        }
        
        [Display(Order = 18)]
        [DisplayName("Calls over custom service level %")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public double CallsOverCustomServiceLevelInPercent
        {
            get => this.callsOverCustomServiceLevelInPercent;
            set
            {
                if (this.callsOverCustomServiceLevelInPercent == value) return;
                this.callsOverCustomServiceLevelInPercent = value;
                this.NotifyPropertyChanged();
            }
        }
        
        /// <summary>
        /// QueueExtension and QueueName have no Display Order, unlike the numbered columns 1 to 18
        /// above.
        /// </summary>
        [DisplayName("Queue Extension")]
        [ReadOnly(true)]
        public decimal? QueueExtension
        {
            get => this.queueExtension;
            set
            {
                // Comparing two null extensions gives true, so reassigning null is a no-op. A
                // change from null to a number, or between numbers, notifies.
                if (this.queueExtension == value) return;
                this.queueExtension = value;
                this.NotifyPropertyChanged();
            }
        }
        
        [DisplayName("Queue Name")]
        [ReadOnly(true)]
        public string QueueName
        {
            get => this.queueName;
            set
            {
                if (this.queueName == value) return;
                this.queueName = value;
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Stays null until something subscribes, such as a WPF binding that uses this object as
        /// its source.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The compiler fills propertyName with the calling member's name through CallerMemberName,
        /// so setters call this without arguments. The method is protected, so derived classes can
        /// pass a name of their own.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName]string propertyName = "")
        {
            // The null check keeps a row with no subscribers from throwing NullReferenceException
            // when a setter runs.
            if (this.PropertyChanged != null) this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        
    }
}
