/*
 * Holds one day's statistics for a queue as a row of bindable properties. Each setter stores its
 * value in a private backing field and then calls NotifyPropertyChanged, which raises
 * PropertyChanged with the property's own name. The setter skips both steps when the new value
 * equals the stored one. The attributes on each property give a consumer reading them by
 * reflection a column order, header text, ReadOnly(true) and, for most columns, a sizing mode,
 * plus a date pattern for Date. Counts and service-level figures are doubles and durations are
 * preformatted strings. The queue is identified by a nullable decimal extension and a name, and
 * neither of these has a display order.
 */
using System;
using System.Collections.Generic;
using WpfControls.Attributes;
using System.ComponentModel;
using Telerik.Windows.Controls;
using System.ComponentModel.DataAnnotations;


namespace Statistics.Presentations
{
    /// <summary>
    /// Class used to contain daily statistics for a queue.
    /// </summary>
    [Serializable()]
    public class QueueDailyReport : INotifyPropertyChanged
    {

        #region Properties

        /// <summary>
        /// Date has Order 1, so it comes first among the ordered columns. "dd-MM-yyyy" is a .NET
        /// custom pattern: two-digit day, two-digit month and four-digit year joined by hyphens, so
        /// any time-of-day part is not shown. Date is the only column here that asks the Telerik
        /// grid for SizeToCells, which sizes to cell content; every other ordered column uses
        /// SizeToHeader.
        /// </summary>
        [Display(Order = 1)]
        [DisplayName("Date")]
        [DisplayDataFormat(Format = "dd-MM-yyyy")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToCells)]
        [ReadOnly(true)]
        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                // DateTime equality compares ticks only and ignores Kind. Assigning the same
                // instant with a different Kind therefore returns here, and the old Kind is kept.
                if(date == value) { return; }
                date = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// DateSort is an integer stored apart from Date. Nothing in this class derives it from
        /// Date or keeps the two in step, so the code that fills the row must set both.
        /// </summary>
        [Display(Order = 2)]
        [DisplayName("DateSort")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public int DateSort
        {
            get
            {
                return dateSort;
            }
            set
            {
                if(dateSort == value) { return; }
                dateSort = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Counts are held as doubles, and no setter in this class rounds them or checks their
        /// range.
        /// </summary>
        [Display(Order = 3)]
        [DisplayName("Calls")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public double Calls
        {
            get
            {
                return calls;
            }
            set
            {
                // With double comparison, NaN never equals itself, so assigning NaN over a stored
                // NaN passes this guard and raises an event every time. By contrast, 0.0 and -0.0
                // compare equal, so changing only the sign of zero returns early and keeps the old
                // zero.
                if(calls == value) { return; }
                calls = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// No range is enforced: any double is accepted, including negative values or values above
        /// 100.
        /// </summary>
        [Display(Order = 4)]
        [DisplayName("Service Level")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public double ServiceLevel
        {
            get
            {
                return serviceLevel;
            }
            set
            {
                if(serviceLevel == value) { return; }
                serviceLevel = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 5)]
        [DisplayName("Answ. Calls")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public double AnsweredCalls
        {
            get
            {
                return answeredCalls;
            }
            set
            {
                if(answeredCalls == value) { return; }
                answeredCalls = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Durations arrive as already formatted text. The class does not parse or validate them,
        /// so whatever format the filler produces is what the grid shows.
        /// </summary>
        [Display(Order = 6)]
        [DisplayName("Avg. Calltime")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public string AverageCalltime
        {
            get
            {
                return averageCalltime;
            }
            set
            {
                // String == is ordinal value equality. Assigning "1:05" over "01:05" counts as a
                // change and raises an event. Assigning null over a field that is still null
                // returns without raising anything.
                if(averageCalltime == value) { return; }
                averageCalltime = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 7)]
        [DisplayName("Avg. Holdtime")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public string AverageHoldtime
        {
            get
            {
                return averageHoldtime;
            }
            set
            {
                if(averageHoldtime == value) { return; }
                averageHoldtime = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 8)]
        [DisplayName("Max Holdtime")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public string MaxHoldtime
        {
            get
            {
                return maxHoldtime;
            }
            set
            {
                if(maxHoldtime == value) { return; }
                maxHoldtime = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 9)]
        [DisplayName("Avg. Aban. Holdtime")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public string AverageAbandonedHoldtime
        {
            get
            {
                return averageAbandonedHoldtime;
            }
            set
            {
                if(averageAbandonedHoldtime == value) { return; }
                averageAbandonedHoldtime = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 10)]
        [DisplayName("Avg. Exit Holdtime")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public string AverageExitHoldtime
        {
            get
            {
                return averageExitHoldtime;
            }
            set
            {
                if(averageExitHoldtime == value) { return; }
                averageExitHoldtime = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Orders 11 to 15 continue the sequence after the four duration strings. Only Abandoned
        /// here has no counterpart in the hourly row.
        /// </summary>
        [Display(Order = 11)]
        [DisplayName("Abandoned")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public double Abandoned
        {
            get
            {
                return abandoned;
            }
            set
            {
                if(abandoned == value) { return; }
                abandoned = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 12)]
        [DisplayName("Time Out")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public double TimeOut
        {
            get
            {
                return timeOut;
            }
            set
            {
                if(timeOut == value) { return; }
                timeOut = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 13)]
        [DisplayName("Transfers")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public double Transfers
        {
            get
            {
                return transfers;
            }
            set
            {
                if(transfers == value) { return; }
                transfers = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 14)]
        [DisplayName("Exit With Key")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public double ExitWithKey
        {
            get
            {
                return exitWithKey;
            }
            set
            {
                if(exitWithKey == value) { return; }
                exitWithKey = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 15)]
        [DisplayName("Extracted")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public double Extracted
        {
            get
            {
                return extracted;
            }
            set
            {
                if(extracted == value) { return; }
                extracted = value;
                NotifyPropertyChanged();
            }
        }
        
        /// <summary>
        /// The count and percentage pairs for the custom service level are independent fields.
        /// Setting a count to 30 leaves its matching percentage untouched, because this class never
        /// computes one from the other or from Calls.
        /// </summary>
        [Display(Order = 16)]
        [DisplayName("Calls under custom service level")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public double CallsUnderCustomServiceLevel
        {
            get
            {
                return callsUnderCustomServiceLevel;
            }
            set
            {
                if(callsUnderCustomServiceLevel == value) { return; }
                callsUnderCustomServiceLevel = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 17)]
        [DisplayName("Calls under custom service level %")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public double CallsUnderCustomServiceLevelInPercent
        {
            get
            {
                return callsUnderCustomServiceLevelInPercent;
            }
            set
            {
                if(callsUnderCustomServiceLevelInPercent == value) { return; }
                callsUnderCustomServiceLevelInPercent = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 18)]
        [DisplayName("Calls over custom service level")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public double CallsOverCustomServiceLevel
        {
            get
            {
                return callsOverCustomServiceLevel;
            }
            set
            {
                if(callsOverCustomServiceLevel == value) { return; }
                callsOverCustomServiceLevel = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 19)]
        [DisplayName("Calls over custom service level %")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public double CallsOverCustomServiceLevelInPercent
        {
            get
            {
                return callsOverCustomServiceLevelInPercent;
            }
            set
            {
                if(callsOverCustomServiceLevelInPercent == value) { return; }
                callsOverCustomServiceLevelInPercent = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// QueueExtension and QueueName have only DisplayName and ReadOnly. They have no
        /// Display(Order) and no view length, unlike every property above.
        /// </summary>
        [DisplayName("Queue Extension")]
        [ReadOnly(true)]
        public decimal? QueueExtension
        {
            get
            {
                return queueExtension;
            }
            set
            {
                // Decimal? comparison is lifted: null equals null, and null never equals a value.
                // Decimal equality ignores scale, so assigning 5.00 over a stored 5.0 returns
                // here, and the stored value keeps its single decimal place.
                if(queueExtension == value) { return; }
                queueExtension = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Queue Name")]
        [ReadOnly(true)]
        public string QueueName
        {
            get
            {
                return queueName;
            }
            set
            {
                if(queueName == value) { return; }
                queueName = value;
                NotifyPropertyChanged();
            }
        }

        #endregion Properties

        #region Private members

        /// <summary>
        /// Until a setter runs, the fields hold their defaults: DateTime.MinValue, zero for the
        /// numbers, and null for the strings and the extension. These defaults never raise an
        /// event, because only setters notify.
        /// </summary>
        private DateTime date;
        private int dateSort;
        private double calls;
        private double serviceLevel;
        private double answeredCalls;
        private string averageCalltime;
        private string averageHoldtime;
        private string maxHoldtime;
        private string averageAbandonedHoldtime;
        private string averageExitHoldtime;
        private double abandoned;
        private double timeOut;
        private double transfers;
        private double exitWithKey;
        private double extracted;
        private double callsUnderCustomServiceLevel;
        private double callsUnderCustomServiceLevelInPercent;
        private double callsOverCustomServiceLevel;
        private double callsOverCustomServiceLevelInPercent;
        private decimal? queueExtension;
        private string queueName;
        #endregion Private members
        /// <summary>
        /// CallerMemberName makes the compiler pass the caller's name when no argument is given, so
        /// a call from the Calls setter reports "Calls". A derived class can pass an explicit name
        /// instead. An empty name is the PropertyChanged convention for "all properties changed".
        /// </summary>
        protected void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // The null-conditional call does nothing when there are no subscribers. Handlers run
            // synchronously before the setter returns, after the field has already been updated.
            // If a handler throws, the exception leaves through the setter with the new value
            // still stored.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Subscribers receive only the property name; they read the new value back from the
        /// property itself.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
