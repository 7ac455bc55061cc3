/*
 * Holds one weekday row of the queue statistics report for a data grid: call counts, service level
 * figures, hold and call times, exit counts and queue identity. Attributes set each column's
 * caption, the position of the first twenty columns, the width mode and the read-only state. Every
 * setter compares the new value with the stored one and raises PropertyChanged only on a real
 * change. StatisticMapping fills the row from QueueWeekdayReportDTO.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using WpfControls.Attributes;
using WpfControls.Base;
using WpfControls.Helpers;

namespace Statistics.Presentations
{
    /// <summary>
    /// Read-only grid row for one weekday in the queue report.
    /// </summary>
    public class QueueWeekdayReport : INotifyPropertyChanged
    {
        #region Private properties

        /// <summary>
        /// Counts and percentages are nullable, so a row can carry no value for a figure instead of
        /// zero. Time figures are held as strings.
        /// </summary>
        private string date;
        private int? dateSort;
        private int? calls;
        private decimal? serviceLevel;
        private int? answeredCalls;
        private string averageCalltime;
        private string averageHoldtime;
        private string maxHoldtime;
        private string averageAbandonedHoldtime;
        private string averageExitHoldtime;
        private int? abandoned;
        private int? exitempty;
        private int? timeOut;
        private int? transfers;
        private int? exitWithKey;
        private int? extracted;
        private int? callsUnderCustomServiceLevel;
        private decimal? callsUnderCustomServiceLevelInPercent;
        private int? callsOverCustomServiceLevel;
        private decimal? callsOverCustomServiceLevelInPercent;


        /// <summary>
        /// The queue extension is stored as a nullable decimal, so it compares and sorts
        /// numerically rather than as text.
        /// </summary>
        private decimal? queueExtension;
        private string queueName;

        #endregion Private properties

        #region Public properties

        /// <summary>
        /// Star width lets this column share the grid's spare width with the other Star columns,
        /// which are Calls, Exitempty, TimeOut, Transfers, ExitWithKey and Extracted. Auto columns
        /// size to their content.
        /// </summary>
        [Display(Order = 1)]
        [DisplayName("Date")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Star)]
        public string Date
        {
            get { return date; }
            set
            {
                if (date == value) return;
                date = value;
                NotifyPropertyChanged("Date");
            }
        }

        /// <summary>
        /// Date is text, so ordering by it compares strings. DateSort holds a separate integer for
        /// the same row and is shown as its own column at position 2.
        /// </summary>
        [Display(Order = 2)]
        [DisplayName("Date Sort")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public int? DateSort
        {
            get { return dateSort; }
            set
            {
                // Both sides are int?, so null equals null and returns early. Moving from null to
                // 0 counts as a change and notifies.
                if (dateSort == value) return;
                dateSort = value;
                NotifyPropertyChanged("DateSort");
            }
        }

        [Display(Order = 3)]
        [DisplayName("Calls")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Star)]
        public int? Calls
        {
            get { return calls; }
            set
            {
                if (calls == value) return;
                calls = value;
                NotifyPropertyChanged("Calls");
            }
        }

        /// <summary>
        /// Service level is a nullable decimal kept exactly as supplied; this class applies no
        /// rounding or percent formatting.
        /// </summary>
        [Display(Order = 4)]
        [DisplayName("Service Level")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public decimal? ServiceLevel
        {
            get { return serviceLevel; }
            set
            {
                if (serviceLevel == value) return;
                serviceLevel = value;
                NotifyPropertyChanged("ServiceLevel");
            }
        }

        /// <summary>
        /// The column caption is abbreviated to Answ. Calls; bindings still use the property name
        /// AnsweredCalls.
        /// </summary>
        [Display(Order = 5)]
        [DisplayName("Answ. Calls")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public int? AnsweredCalls
        {
            get { return answeredCalls; }
            set
            {
                if (answeredCalls == value) return;
                answeredCalls = value;
                NotifyPropertyChanged("AnsweredCalls");
            }
        }

        /// <summary>
        /// Average call time, like the hold time columns after it, is a string, so this row does no
        /// time arithmetic and any sort on the column compares text.
        /// </summary>
        [Display(Order = 6)]
        [DisplayName("Avg. Calltime")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string AverageCalltime
        {
            get { return averageCalltime; }
            set
            {
                if (averageCalltime == value) return;
                averageCalltime = value;
                NotifyPropertyChanged("AverageCalltime");
            }
        }

        [Display(Order = 7)]
        [DisplayName("Avg. Holdtime")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string AverageHoldtime
        {
            get { return averageHoldtime; }
            set
            {
                if (averageHoldtime == value) return;
                averageHoldtime = value;
                NotifyPropertyChanged("AverageHoldtime");
            }
        }

        /// <summary>
        /// Max. Holdtime is also text, so comparing two rows' values compares strings, not
        /// durations.
        /// </summary>
        [Display(Order = 8)]
        [DisplayName("Max. Holdtime")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string MaxHoldtime
        {
            get { return maxHoldtime; }
            set
            {
                if (maxHoldtime == value) return;
                maxHoldtime = value;
                NotifyPropertyChanged("MaxHoldtime");
            }
        }
        /// <summary>
        /// The abandoned and exit hold time averages follow the same string pattern and take
        /// columns 9 and 10.
        /// </summary>
        [Display(Order = 9)]
        [DisplayName("Avg. Aban. Holdtime")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string AverageAbandonedHoldtime
        {
            get { return averageAbandonedHoldtime; }
            set
            {
                if (averageAbandonedHoldtime == value) return;
                averageAbandonedHoldtime = value;
                NotifyPropertyChanged("AverageAbandonedHoldtime");
            }
        }

        [Display(Order = 10)]
        [DisplayName("Avg. Exit Holdtime")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string AverageExitHoldtime
        {
            get { return averageExitHoldtime; }
            set
            {
                if (averageExitHoldtime == value) return;
                averageExitHoldtime = value;
                NotifyPropertyChanged("AverageExitHoldtime");
            }
        }
        /// <summary>
        /// Abandoned through Extracted, columns 11 to 16, are nullable integer counts. Abandoned
        /// sizes to its content, while the five after it share spare width.
        /// </summary>
        [Display(Order = 11)]
        [DisplayName("Abandoned")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public int? Abandoned
        {
            get { return abandoned; }
            set
            {
                if (abandoned == value) return;
                abandoned = value;
                NotifyPropertyChanged("Abandoned");
            }
        }

        /// <summary>
        /// The caption reads No members in queue, while the property and the name passed to
        /// PropertyChanged are Exitempty, so bindings must use Exitempty.
        /// </summary>
        [Display(Order = 12)]
        [DisplayName("No members in queue")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Star)]
        public int? Exitempty
        {
            get { return exitempty; }
            set
            {
                if (exitempty == value) return;
                exitempty = value;
                NotifyPropertyChanged("Exitempty");
            }
        }

        /// <summary>
        /// TimeOut, Transfers, ExitWithKey and Extracted repeat the same nullable count setter;
        /// only the caption and the raised name differ.
        /// </summary>
        [Display(Order = 13)]
        [DisplayName("Time Out")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Star)]
        public int? TimeOut
        {
            get { return timeOut; }
            set
            {
                if (timeOut == value) return;
                timeOut = value;
                NotifyPropertyChanged("TimeOut");
            }
        }

        [Display(Order = 14)]
        [DisplayName("Transfers")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Star)]
        public int? Transfers
        {
            get { return transfers; }
            set
            {
                if (transfers == value) return;
                transfers = value;
                NotifyPropertyChanged("Transfers");
            }
        }

        [Display(Order = 15)]
        [DisplayName("Exit With Key")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Star)]
        public int? ExitWithKey
        {
            get { return exitWithKey; }
            set
            {
                if (exitWithKey == value) return;
                exitWithKey = value;
                NotifyPropertyChanged("ExitWithKey");
            }
        }

        [Display(Order = 16)]
        [DisplayName("Extracted")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Star)]
        public int? Extracted
        {
            get { return extracted; }
            set
            {
                if (extracted == value) return;
                extracted = value;
                NotifyPropertyChanged("Extracted");
            }
        }

        /// <summary>
        /// The custom service level figures come as a count and a percentage for calls under the
        /// level and for calls over it, in columns 17 to 20. Each of the four values is stored
        /// exactly as given.
        /// </summary>
        [Display(Order = 17)]
        [DisplayName("Calls under custom service level")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public int? CallsUnderCustomServiceLevel
        {
            get { return callsUnderCustomServiceLevel; }
            set
            {
                if (callsUnderCustomServiceLevel == value) return;
                callsUnderCustomServiceLevel = value;
                NotifyPropertyChanged("CallsUnderCustomServiceLevel");
            }
        }

        /// <summary>
        /// The percentage is stored as given; this class applies no scaling or rounding before
        /// display.
        /// </summary>
        [Display(Order = 18)]
        [DisplayName("Calls under custom service level in %")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public decimal? CallsUnderCustomServiceLevelInPercent
        {
            get { return callsUnderCustomServiceLevelInPercent; }
            set
            {
                if (callsUnderCustomServiceLevelInPercent == value) return;
                callsUnderCustomServiceLevelInPercent = value;
                NotifyPropertyChanged("CallsUnderCustomServiceLevelInPercent");
            }
        }

        /// <summary>
        /// This mirrors the under-level pair, for calls over the custom level, as columns 19 and
        /// 20.
        /// </summary>
        [Display(Order = 19)]
        [DisplayName("Calls over custom service level")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public int? CallsOverCustomServiceLevel
        {
            get { return callsOverCustomServiceLevel; }
            set
            {
                if (callsOverCustomServiceLevel == value) return;
                callsOverCustomServiceLevel = value;
                NotifyPropertyChanged("CallsOverCustomServiceLevel");
            }
        }

        [Display(Order = 20)]
        [DisplayName("Calls over custom service level in %")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public decimal? CallsOverCustomServiceLevelInPercent
        {
            get { return callsOverCustomServiceLevelInPercent; }
            set
            {
                if (callsOverCustomServiceLevelInPercent == value) return;
                callsOverCustomServiceLevelInPercent = value;
                NotifyPropertyChanged("CallsOverCustomServiceLevelInPercent");
            }
        }


        /// <summary>
        /// The queue columns carry neither a Display Order nor a DisplayViewLength, unlike the
        /// twenty columns above.
        /// </summary>
        [DisplayName("Queue Extension")]
        [ReadOnly(true)]
        public decimal? QueueExtension
        {
            get { return queueExtension; }
            set
            {
                // Comparing decimal? values: 5 and 5.0 are equal as decimals, so setting one after
                // the other raises no change.
                if (queueExtension == value) return;
                queueExtension = value;
                NotifyPropertyChanged(nameof(QueueExtension));
            }
        }

        [DisplayName("Queue Name")]
        [ReadOnly(true)]
        public string QueueName
        {
            get { return queueName; }
            set
            {
                if (queueName == value) return;
                queueName = value;
                NotifyPropertyChanged(nameof(QueueName));
            }
        }
        #endregion Public properties

        #region Other members

        /// <summary>
        /// The setters above pass names as string literals or nameof, so CallerMemberName only
        /// fills in the name when a caller omits it. The null check skips raising when nothing is
        /// subscribed.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion Other members

        #region Events

        /// <summary>
        /// Raised once per changed property with the name the setter passes, so bound grid cells
        /// can refresh that single value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Events
    }
}
