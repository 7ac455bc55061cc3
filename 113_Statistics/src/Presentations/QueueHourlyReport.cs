/*
 * Holds one hour's statistics for a queue as bindable properties. It carries the daily row's call
 * counts, service-level figures and preformatted duration strings, but it has no Date or Abandoned
 * property and adds an Hour text property. Each setter writes its private field and calls
 * NotifyPropertyChanged only when the new value differs, and that call raises PropertyChanged with
 * the property's name. The attributes on each property give a consumer header text, display order,
 * ReadOnly(true) and a SizeToHeader sizing mode. The queue extension and name are the exception,
 * with neither order nor sizing.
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
    /// Class used to contain hourly statistics for a queue.
    /// </summary>
    [Serializable()]
    public class QueueHourlyReport : INotifyPropertyChanged
    {

        #region Properties

        /// <summary>
        /// DateSort takes Order 1 here because this row has no Date column. Nothing in the class
        /// derives it from Hour or from any other property.
        /// </summary>
        [Display(Order = 1)]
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
        /// Calls and the other counts are doubles, so fractional values are accepted as given.
        /// </summary>
        [Display(Order = 2)]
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
                // Because NaN compares unequal to itself, repeated NaN assignments always raise an
                // event. Equal doubles, including 0.0 against -0.0, return early and keep the
                // stored value.
                if(calls == value) { return; }
                calls = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The setter accepts any double without checking its range.
        /// </summary>
        [Display(Order = 3)]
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

        [Display(Order = 4)]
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
        /// The duration properties hold text exactly as supplied; this class neither formats nor
        /// parses them.
        /// </summary>
        [Display(Order = 5)]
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
                // Ordinal string comparison treats differently formatted but equivalent times as a
                // change. Assigning null over null is treated as no change.
                if(averageCalltime == value) { return; }
                averageCalltime = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 6)]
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

        /// <summary>
        /// The header here reads "Max. Holdtime", while the daily row uses "Max Holdtime". Code
        /// that matches columns by header text across the two rows must account for this.
        /// </summary>
        [Display(Order = 7)]
        [DisplayName("Max. Holdtime")]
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

        [Display(Order = 8)]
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

        [Display(Order = 9)]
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
        /// Without Abandoned, the orders from TimeOut onward sit two lower than in the daily row:
        /// TimeOut is 10 here and 12 there.
        /// </summary>
        [Display(Order = 10)]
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

        [Display(Order = 11)]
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

        [Display(Order = 12)]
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

        [Display(Order = 13)]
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
        /// Custom service-level counts and their percentages are set independently. Changing a
        /// count, say to 40, does not update the matching percentage.
        /// </summary>
        [Display(Order = 14)]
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

        [Display(Order = 15)]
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

        [Display(Order = 16)]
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

        [Display(Order = 17)]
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
        /// Hour comes last in display order as text. It compares ordinally, so "7" and "07" are
        /// different values and sorting by it is textual.
        /// </summary>
        [Display(Order = 18)]
        [DisplayName("Hour")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public string Hour
        {
            get
            {
                return hour;
            }
            set
            {
                if(hour == value) { return; }
                hour = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Like QueueName below, QueueExtension has no Display(Order) or view length.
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
                // Nullable decimal equality ignores scale, so 7 and 7.00 compare equal and the
                // stored scale is kept. Null over null returns early, while null over a value
                // raises an event.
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
        /// Fields keep their defaults, zero for the numbers and null for the strings and extension,
        /// until a setter changes them. These defaults never raise notifications.
        /// </summary>
        private int dateSort;
        private double calls;
        private double serviceLevel;
        private double answeredCalls;
        private string averageCalltime;
        private string averageHoldtime;
        private string maxHoldtime;
        private string averageAbandonedHoldtime;
        private string averageExitHoldtime;
        private double timeOut;
        private double transfers;
        private double exitWithKey;
        private double extracted;
        private double callsUnderCustomServiceLevel;
        private double callsUnderCustomServiceLevelInPercent;
        private double callsOverCustomServiceLevel;
        private double callsOverCustomServiceLevelInPercent;
        private string hour;
        private decimal? queueExtension;
        private string queueName;
        #endregion Private members
        /// <summary>
        /// Protected, so a derived class may raise a change for any name. Called without an
        /// argument, it reports the calling setter's property name.
        /// </summary>
        protected void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // No subscribers means nothing happens. Handlers otherwise run synchronously, after
            // the field has been updated and before the setter returns.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Handlers get only the property name and must read the current value back from the
        /// property.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
