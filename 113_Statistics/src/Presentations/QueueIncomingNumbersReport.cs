/*
 * Holds one row of the per-number queue report as a bindable object, with aggregate figures for
 * each number such as call counts, averaged and maximum times, and counts and percentages against
 * a custom service level. Every setter stores the value and calls NotifyPropertyChanged only when
 * it differs from the current field, so bound views refresh just the changed column. Attributes
 * supply column order, header text, read-only state and, on most columns, a Telerik length unit.
 * Time figures are preformatted strings and the service level figures are plain doubles that
 * default to 0 rather than null.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.ComponentModel.DataAnnotations;
using Telerik.Windows.Controls;
using WpfControls.Attributes;

namespace Statistics.Presentations
{
    public class QueueIncomingNumbersReport : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string number;
        [Display(Order = 1)]
        [DisplayName("Number")]
        [ReadOnly(true)]
        public string Number
        {
            get { return number; }
            // Assigning the current value returns early without notifying; only a real change
            // stores the value and raises PropertyChanged for "Number".
            set { if (number == value) return; number = value; NotifyPropertyChanged(); }
        }
        private int? abandoned;
        [Display(Order = 2)]
        [DisplayName("Abandoned")]
        [ReadOnly(true)]
        public int? Abandoned
        {
            get { return abandoned; }
            // Null and 0 are distinct, so clearing Abandoned to null after it held 0 raises a
            // notification.
            set { if (abandoned == value) return; abandoned = value; NotifyPropertyChanged(); }
        }

		private int? timeOut;
		[Display(Order = 3)]
		[DisplayName("Time Out")]
		[ReadOnly(true)]
		public int? TimeOut
		{
			get { return timeOut; }
			set { if (timeOut == value) return; timeOut = value; NotifyPropertyChanged(); }
		}

		private int? calls;
		[Display(Order = 4)]
		[DisplayName("Calls")]
		[ReadOnly(true)]
		public int? Calls
		{
			get { return calls; }
			// Calls is a nullable count, while AnsweredCalls below is text, so any formatting of
			// the answered figure must happen before it is assigned here.
			set { if (calls == value) return; calls = value; NotifyPropertyChanged(); }
		}
		private string answeredCalls;
		[Display(Order = 5)]
		[DisplayName("Answ. Calls")]
		[ReadOnly(true)]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
		public string AnsweredCalls
		{
			get { return answeredCalls; }
			set { if (answeredCalls == value) return; answeredCalls = value; NotifyPropertyChanged(); }
		}
		private string averageCalltime;
		[Display(Order = 6)]
		[DisplayName("Avg. Calltime")]
		[ReadOnly(true)]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
		public string AverageCalltime
		{
			get { return averageCalltime; }
			// The average is supplied already formatted; the class computes no averages and
			// compares the text ordinally, so differently formatted but equal durations still
			// raise an event.
			set { if (averageCalltime == value) return; averageCalltime = value; NotifyPropertyChanged(); }
		}
		private string averageHoldtime;
		[Display(Order = 7)]
		[DisplayName("Avg. Holdtime")]
		[ReadOnly(true)]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
		public string AverageHoldtime
		{
			get { return averageHoldtime; }
			set { if (averageHoldtime == value) return; averageHoldtime = value; NotifyPropertyChanged(); }
		}
		private string maxHoldtime;
		[Display(Order = 8)]
		[DisplayName("Max. Holdtime")]
		[ReadOnly(true)]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
		public string MaxHoldtime
		{
			get { return maxHoldtime; }
			set { if (maxHoldtime == value) return; maxHoldtime = value; NotifyPropertyChanged(); }
		}
		private string averageAbandonedHoldtime;
		[Display(Order = 9)]
		[DisplayName("Avg. Aban. Holdtime")]
		[ReadOnly(true)]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
		public string AverageAbandonedHoldtime
		{
			get { return averageAbandonedHoldtime; }
			set { if (averageAbandonedHoldtime == value) return; averageAbandonedHoldtime = value; NotifyPropertyChanged(); }
		}
		private string totalCalltime;
		[Display(Order = 10)]
		[DisplayName("Tot. Calltime")]
		[ReadOnly(true)]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
		public string TotalCalltime
		{
			get { return totalCalltime; }
			set { if (totalCalltime == value) return; totalCalltime = value; NotifyPropertyChanged(); }
		}
		/// <summary>
		/// Being a non-nullable double, this starts at 0, so assigning 0 to a new instance is
		/// silent; assigning NaN always notifies because NaN never equals itself under ==.
		/// </summary>
		private double callsUnderCustomServiceLevel;
		[Display(Order = 11)]
		[DisplayName("Calls under custom service level")]
		[ReadOnly(true)]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]

		public double CallsUnderCustomServiceLevel
		{
			get { return callsUnderCustomServiceLevel; }
			set { if (callsUnderCustomServiceLevel == value) return; callsUnderCustomServiceLevel = value; NotifyPropertyChanged(); }
		}
		private double callsUnderCustomServiceLevelInPercent;
		[Display(Order = 12)]
		[DisplayName("Calls under custom service level %")]
		[ReadOnly(true)]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]

		public double CallsUnderCustomServiceLevelInPercent
        {
			get { return callsUnderCustomServiceLevelInPercent; }
			// The percentage is stored as given; changing Calls or CallsUnderCustomServiceLevel
			// does not recompute it, so the caller must set both together to keep them consistent.
			set { if (callsUnderCustomServiceLevelInPercent == value) return; callsUnderCustomServiceLevelInPercent = value; NotifyPropertyChanged(); }
		}
		private double callsOverCustomServiceLevel;
		[Display(Order = 13)]
		[DisplayName("Calls over custom service level")]
		[ReadOnly(true)]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]

		public double CallsOverCustomServiceLevel
		{
			get { return callsOverCustomServiceLevel; }
			set { if (callsOverCustomServiceLevel == value) return; callsOverCustomServiceLevel = value; NotifyPropertyChanged(); }
		}
		private double callsOverCustomServiceLevelInPercent;
		[Display(Order = 14)]
		[DisplayName("Calls over custom service level %")]
		[ReadOnly(true)]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
		public double CallsOverCustomServiceLevelInPercent
        {
			get { return callsOverCustomServiceLevelInPercent; }
			// Setting 0.0 where -0.0 is stored counts as equal under double ==, so no notification
			// is raised for that change.
			set { if (callsOverCustomServiceLevelInPercent == value) return; callsOverCustomServiceLevelInPercent = value; NotifyPropertyChanged(); }
		}
		private string name;
		[Display(Order = 15)]
		[DisplayName("Name")]
		[ReadOnly(true)]
		[DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
		public string Name
		{
			get { return name; }
			// The header text for this column is "Name", and its Auto length unit is the same one
			// used for AgentName in the calls report.
			set { if (name == value) return; name = value; NotifyPropertyChanged(); }
		}
		private decimal? queueExtension;
        [DisplayName("Queue Extension")]
        [ReadOnly(true)]
        public decimal? QueueExtension
        {
            get { return queueExtension; }
            // Decimal comparison ignores scale, so 200m and 200.0m are equal and the second
            // assignment is not announced.
            set { if (queueExtension == value) return; queueExtension = value; NotifyPropertyChanged(); }
        }
        private string queueName;
        [DisplayName("Queue Name")]
        [ReadOnly(true)]
        public string QueueName
        {
            // With no Display Order, this column's position is left to the grid's default rather
            // than the 1 to 15 sequence above.
            get { return queueName; }
            set { if (queueName == value) return; queueName = value; NotifyPropertyChanged(); }
        }

        /// <summary>
        /// The compiler supplies the calling property's name through CallerMemberName; the event is
        /// raised only when subscribers exist, on whichever thread ran the setter.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            var args = new PropertyChangedEventArgs(propertyName);
            PropertyChanged?.Invoke(this, args);
        }
    }


}
