/*
 * Holds one row of a monthly queue statistics table: call counts, service-level figures,
 * preformatted call and hold durations, and the queue the row belongs to. Every property follows
 * the same pattern. The setter compares the new value with its backing field and returns early
 * when they are equal. Otherwise it stores the value and calls NotifyPropertyChanged, which raises
 * PropertyChanged with the property's own name. The attributes on each property declare a column
 * order, a header text, a width mode from the Telerik grid length units and a read-only flag. The
 * class does no calculation, so every figure comes from whatever code fills the instance.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Attributes;

namespace Statistics.Presentations
{
    /// <summary>
    /// Implements INotifyPropertyChanged so a binding can watch each value. The properties are not
    /// linked to one another, so setting Calls does not update ServiceLevel or any percentage; each
    /// value must be assigned on its own.
    /// </summary>
    public class QueueMonthlyReport : INotifyPropertyChanged
    {
        /// <summary>
        /// Holds a full DateTime, including day and time, even though the format on Date shows only
        /// month and year. Equality checks in the setter still use the whole value.
        /// </summary>
        private DateTime date;
        private double calls;
        private double serviceLevel;
        private double answeredCalls;
        /// <summary>
        /// Durations are kept as strings, so their formatting is decided before assignment. The
        /// setters then compare text, not time spans.
        /// </summary>
        private string averageCalltime;
        private string averageHoldtime;
        private string maxHoldtime;
        private string averageAbandonedHoldtime;
        private string averageExitHoldtime;
        /// <summary>
        /// Outcome counters for calls that leave the queue. Like the other counts they are doubles,
        /// so fractional values are stored as given.
        /// </summary>
        private double abandoned;
        private double exitempty;
        private double timeOut;
        private double transfers;
        private double exitWithKey;
        private double extracted;
        private double callsUnderCustomServiceLevel;
        /// <summary>
        /// Each percentage is a separate field next to its count. Nothing in this class derives one
        /// from the other or keeps the two consistent.
        /// </summary>
        private double callsUnderCustomServiceLevelInPercent;
        private double callsOverCustomServiceLevel;
        private double callsOverCustomServiceLevelInPercent;
        /// <summary>
        /// Nullable, so a row can exist without a queue extension.
        /// </summary>
        private decimal? queueExtension;
        private string queueName;

        /// <summary>
        /// Display Order numbers the columns from 1 to 19 in this class. The MMMM yyyy pattern is a
        /// .NET custom date format made of the full month name and the four-digit year, so two
        /// dates in the same month look identical. SizeToCells fits this column to its contents,
        /// while the other columns use SizeToHeader.
        /// </summary>
        [Display(Order = 1)]
        [DisplayName("Date")]
        [DisplayDataFormat(Format = "MMMM yyyy")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToCells)]
        [ReadOnly(true)]
        public DateTime Date
        {
            get => this.date;
            set
            {
                // DateTime == compares ticks only, so two values at the same instant with
                // different Kind count as equal and no event fires.
                if (this.date == value) return;
                this.date = value;
                this.NotifyPropertyChanged();
            }
        }

        [Display(Order = 2)]
        [DisplayName("Calls")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public double Calls
        {
            get => this.calls;
            set
            {
                // The early return stops repeated assignments of an equal value from raising
                // PropertyChanged. A double NaN never equals itself, so assigning NaN raises the
                // event every time.
                if (this.calls == value) return;
                this.calls = value;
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

        [Display(Order = 5)]
        [DisplayName("Avg. Calltime")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public string AverageCalltime
        {
            get => this.averageCalltime;
            set
            {
                // String == compares content, so assigning an equal but distinct string instance
                // does nothing. Null and the empty string count as different values, so switching
                // between them raises an event.
                if (this.averageCalltime == value) return;
                this.averageCalltime = value;
                this.NotifyPropertyChanged();
            }
        }

        [Display(Order = 6)]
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

        [Display(Order = 7)]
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
        
        [Display(Order = 8)]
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
        
        [Display(Order = 9)]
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
        
        [Display(Order = 10)]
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
        /// The header text here is Exit empty queue. The period report shows its property of the
        /// same name as No members in queue and types it int? rather than double.
        /// </summary>
        [Display(Order = 11)]
        [DisplayName("Exit empty queue")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public double Exitempty
        {
            get => this.exitempty;
            set
            {
                if (this.exitempty == value) return;
                this.exitempty = value;
                this.NotifyPropertyChanged();
            }
        }
        
        [Display(Order = 12)]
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
        
        [Display(Order = 13)]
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
        
        [Display(Order = 14)]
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
        
        [Display(Order = 15)]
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
        /// Orders 16 to 19 are two pairs, each a count with its percentage, for calls under and
        /// over the custom service level. The threshold itself is not stored in this class.
        /// </summary>
        [Display(Order = 16)]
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
        
        [Display(Order = 17)]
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
        
        [Display(Order = 18)]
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
        
        [Display(Order = 19)]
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
        /// QueueExtension and QueueName have DisplayName and ReadOnly but no Display Order, unlike
        /// the numbered columns above.
        /// </summary>
        [DisplayName("Queue Extension")]
        [ReadOnly(true)]
        public decimal? QueueExtension
        {
            get => this.queueExtension;
            set
            {
                // The lifted == on decimal? is true when both sides are null or both hold the same
                // number. Reassigning null therefore raises nothing, while a change from null to a
                // number, or between two numbers, raises the event.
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
        /// Null until a listener subscribes. WPF bindings attach here when an instance is the
        /// source of a binding.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName makes the compiler pass the calling setter's property name. Each setter
        /// therefore reports the right property without a string literal, and the name stays
        /// correct if the property is renamed. The method is protected, so a derived class can also
        /// pass a name explicitly.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName]string propertyName = "")
        {
            // Checks for subscribers before invoking, because invoking a null event throws
            // NullReferenceException. With no listeners, a setter only stores its value.
            if (this.PropertyChanged != null) this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        
    }
}
