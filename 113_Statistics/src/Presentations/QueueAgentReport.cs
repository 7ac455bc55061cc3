/*
 * Holds one row of a queue agent report for a read-only grid, with the same columns as
 * QueueAgentByDayReport: date, double counts and service-level figures, text columns, agent fields
 * and queue extension and name. Every setter skips equal values; otherwise it stores the value and
 * then raises PropertyChanged with the name filled in by CallerMemberName. Unlike the by-day
 * report, the agent name and agent columns also carry DisplayViewLength with
 * GridViewLengthUnitType.Auto.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls;
using WpfControls.Attributes;

namespace Statistics.Presentations
{
    public class QueueAgentReport : INotifyPropertyChanged
    {
        /// <summary>
        /// The date is shown day-month-year with no time, so rows for different times on the same
        /// day look identical in this column even though the stored DateTime values differ.
        /// </summary>
        [Display(Order = 1)]
        [DisplayName("Date")]
        [ReadOnly(true)]
        [DisplayDataFormat(Format = "dd-MM-yyyy")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToCells)]
        public DateTime Date
        {
            get => date;
            set
            {
                if (date == value) return;
                date = value;
                NotifyPropertyChanged();
            }
        }
        private DateTime date;

        [Display(Order = 2)]
        [DisplayName("Calls")]
        [ReadOnly(true)]
        public double Calls
        {
            get => calls;
            set
            {
                // Calls is a double, not an integer, so fractional counts are accepted unchanged.
                // Comparison is exact, so assigning 2.0 twice raises only on the first change,
                // while 2.0 then 2.0000001 raises again.
                if (calls == value) return;
                calls = value;
                NotifyPropertyChanged();
            }
        }
        private double calls;

        [Display(Order = 3)]
        [DisplayName("Avg. Calltime")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public string AverageCalltime
        {
            get => averageCalltime;
            set
            {
                // String comparison is ordinal and case-sensitive, so changing only letter case
                // counts as a change and raises PropertyChanged.
                if (averageCalltime == value) return;
                averageCalltime = value;
                NotifyPropertyChanged();
            }
        }
        private string averageCalltime;

        [Display(Order = 4)]
        [DisplayName("Transfers")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public string Transfers
        {
            get => transfers;
            set
            {
                if (transfers == value) return;
                transfers = value;
                NotifyPropertyChanged();
            }
        }
        private string transfers;

        [Display(Order = 5)]
        [DisplayName("Extracted")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public double Extracted
        {
            get => extracted;
            set
            {
                // Extracted is another plain double with no lower bound, so negative values are
                // stored as given.
                if (extracted == value) return;
                extracted = value;
                NotifyPropertyChanged();
            }
        }
        private double extracted;

        [Display(Order = 6)]
        [DisplayName("Calls under custom service level")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public double CallsUnderCustomServiceLevel
        {
            get => callsUnderCustomServiceLevel;
            set
            {
                if (callsUnderCustomServiceLevel == value) return;
                callsUnderCustomServiceLevel = value;
                NotifyPropertyChanged();
            }
        }
        private double callsUnderCustomServiceLevel;

        [Display(Order = 7)]
        [DisplayName("Calls under custom service level in %")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public double CallsUnderCustomServiceLevelInPercent
        {
            get => callsUnderCustomServiceLevelInPercent;
            set
            {
                // Percentages are kept as raw doubles that the class does not compute, clamp or
                // tie to CallsUnderCustomServiceLevel. So 30 calls out of 120 would only show 25
                // if the caller assigns 25.
                if (callsUnderCustomServiceLevelInPercent == value) return;
                callsUnderCustomServiceLevelInPercent = value;
                NotifyPropertyChanged();
            }
        }
        private double callsUnderCustomServiceLevelInPercent;

        [Display(Order = 8)]
        [DisplayName("Calls over custom service level")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public double CallsOverCustomServiceLevel
        {
            get => callsOverCustomServiceLevel;
            set
            {
                if (callsOverCustomServiceLevel == value) return;
                callsOverCustomServiceLevel = value;
                NotifyPropertyChanged();
            }
        }
        private double callsOverCustomServiceLevel;

        [Display(Order = 9)]
        [DisplayName("Calls over custom service level in %")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public double CallsOverCustomServiceLevelInPercent
        {
            get => callsOverCustomServiceLevelInPercent;
            set
            {
                // The over-level percentage is independent in the same way: setting
                // CallsOverCustomServiceLevel leaves this value untouched and raises only that
                // property's own notification.
                if (callsOverCustomServiceLevelInPercent == value) return;
                callsOverCustomServiceLevelInPercent = value;
                NotifyPropertyChanged();
            }
        }
        private double callsOverCustomServiceLevelInPercent;

        /// <summary>
        /// Both agent columns use GridViewLengthUnitType.Auto, a Telerik width mode, while the DND
        /// and Pause columns below use SizeToHeader.
        /// </summary>
        [Display(Order = 10)]
        [DisplayName("Name")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string AgentName
        {
            get => agentName;
            set
            {
                if (agentName == value) return;
                agentName = value;
                NotifyPropertyChanged();
            }
        }
        private string agentName;

        [Display(Order = 11)]
        [DisplayName("Agent")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string Agent
        {
            get => agent;
            set
            {
                if (agent == value) return;
                agent = value;
                NotifyPropertyChanged();
            }
        }
        private string agent;

        [Display(Order = 12)]
        [DisplayName("DND")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public string DND
        {
            get => dnd;
            set
            {
                // DND and Pause are plain strings with no format check. Null is accepted like any
                // other value and raises PropertyChanged when it replaces text.
                if (dnd == value) return;
                dnd = value;
                NotifyPropertyChanged();
            }
        }
        private string dnd;

        [Display(Order = 13)]
        [DisplayName("Pause")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public string Pause
        {
            get => pause;
            set
            {
                if (pause == value) return;
                pause = value;
                NotifyPropertyChanged();
            }
        }
        private string pause;

        /// <summary>
        /// Unlike the numbered columns, the two queue properties set no Display order and no
        /// DisplayViewLength, but they raise change notifications the same way.
        /// </summary>
        [DisplayName("Queue Extension")]
        [ReadOnly(true)]
        public decimal? QueueExtension
        {
            get => queueExtension;
            set
            {
                // Going from 0 to null or from null to 0 both raise the event, because lifted
                // decimal? equality treats null as different from every number.
                if (queueExtension == value) return;
                queueExtension = value;
                NotifyPropertyChanged();
            }
        }
        private decimal? queueExtension;

        [DisplayName("Queue Name")]
        [ReadOnly(true)]
        public string QueueName
        {
            get => queueName;
            set
            {
                if (queueName == value) return;
                queueName = value;
                NotifyPropertyChanged();
            }
        }
        private string queueName;

        /// <summary>
        /// Passing a name explicitly replaces the CallerMemberName value, so setters must keep
        /// calling this with no argument to report their own property.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Subscribers attached here are notified synchronously, on the thread that runs the
        /// setter.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
