/*
 * Models one row of a per-day queue agent report for a read-only grid. It holds a date, call
 * counts and service-level figures as doubles, several text columns, agent identity, and the queue
 * extension and name. Each setter returns early when the new value equals the stored one;
 * otherwise it stores the value and raises PropertyChanged through NotifyPropertyChanged, which
 * names the property via CallerMemberName. Display orders 1 to 13 set the column sequence, and the
 * two queue properties carry DisplayName and ReadOnly but no Display order.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls;
using WpfControls.Attributes;

namespace Statistics.Presentations
{
    public class QueueAgentByDayReport : INotifyPropertyChanged
    {
        /// <summary>
        /// DisplayDataFormat carries the .NET custom pattern dd-MM-yyyy: two-digit day, two-digit
        /// month and four-digit year joined by hyphens, with no time part even though the value is
        /// a full DateTime.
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
                // DateTime equality compares ticks only, so a value with the same ticks but a
                // different Kind is treated as unchanged and the old Kind is kept.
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
                // double equality is exact. NaN never equals itself, so assigning NaN when NaN is
                // stored still raises PropertyChanged, while 0.0 and -0.0 compare equal and raise
                // nothing.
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
            // Kept as text rather than a time span, so the class neither parses nor formats it;
            // the stored value is exactly the string assigned.
            get => averageCalltime;
            set
            {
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
            // Like the under-level pair, the over count and its percentage are independent fields
            // set by the caller. The class does not check that under and over add up to Calls.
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
                if (callsOverCustomServiceLevelInPercent == value) return;
                callsOverCustomServiceLevelInPercent = value;
                NotifyPropertyChanged();
            }
        }
        private double callsOverCustomServiceLevelInPercent;

        /// <summary>
        /// Headed "Name" in the grid, while the following Agent property is headed "Agent". Neither
        /// carries a DisplayViewLength attribute, unlike most columns here.
        /// </summary>
        [Display(Order = 10)]
        [DisplayName("Name")]
        [ReadOnly(true)]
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
        /// Carries no Display order, unlike the properties above, so DisplayAttribute.GetOrder
        /// would return null for it. Any code that sorts columns by order must handle that case.
        /// </summary>
        [DisplayName("Queue Extension")]
        [ReadOnly(true)]
        public decimal? QueueExtension
        {
            get => queueExtension;
            set
            {
                // decimal? comparison treats null as equal to null, so clearing an already empty
                // extension raises nothing.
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
        /// Called only from the setters after the field is updated, so handlers that read the
        /// property back see the new value.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
