/*
 * Holds one row of the queue incoming-calls report as a bindable object: each property keeps its
 * value in a private field and raises PropertyChanged through NotifyPropertyChanged only when the
 * assigned value differs from the stored one. The attributes on each property give a grid its
 * column order, its header text, that the column is read-only and, where present, a Telerik length
 * unit. Times such as Calltime and Holdtime are kept as already formatted text, while counts are
 * nullable integers, so null and zero are distinct states.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.ComponentModel.DataAnnotations;
using Telerik.Windows.Controls;
using WpfControls.Attributes;
using WpfControls.Controls;
using static System.Net.Mime.MediaTypeNames;

namespace Statistics.Presentations
{
    public class QueueIncomingCallsReport : INotifyPropertyChanged
    {
        /// <summary>
        /// Stays null until a binding subscribes; every change notification carries just the
        /// property name, so listeners must read the new value back from the object.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private string number;
        /// <summary>
        /// The Display Order values 1 to 13 decide column position; properties without an Order,
        /// such as QueueExtension and QueueName, fall back to whatever default the consuming grid
        /// applies.
        /// </summary>
        [Display(Order = 1)]
        [DisplayName("Number")]
        [ReadOnly(true)]
        public string Number
        {
            get { return number; }
            // The early return means assigning the value already held raises nothing; setting
            // Number from "100" to "100" is silent, while "100" to "101" stores it and notifies
            // "Number".
            set { if (number == value) return; number = value; NotifyPropertyChanged(); }
        }
        private DateTime? startTime;
        [Display(Order = 2)]
        [DisplayName("Start time")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public DateTime? StartTime
        {
            get { return startTime; }
            // Nullable DateTime equality treats null and null as equal and compares ticks
            // otherwise, so two times with the same ticks but a different Kind count as unchanged
            // and raise no event.
            set { if (startTime == value) return; startTime = value; NotifyPropertyChanged(); }
        }
        private int? answered;
        [Display(Order = 3)]
        [DisplayName("Answered")]
        [ReadOnly(true)]
        public int? Answered
        {
            get { return answered; }
            // Null and zero differ here: moving Answered from null to 0 stores 0 and raises a
            // notification, while 0 to 0 does not.
            set { if (answered == value) return; answered = value; NotifyPropertyChanged(); }
        }
        private string calltime;
        [Display(Order = 4)]
        [DisplayName("Calltime")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public string Calltime
        {
            get { return calltime; }
            // Comparison is ordinal string equality, so "0:05" and "00:05" count as different
            // values and trigger a notification even if they denote the same duration.
            set { if (calltime == value) return; calltime = value; NotifyPropertyChanged(); }
        }
        private string holdtime;
        [Display(Order = 5)]
        [DisplayName("Holdtime")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public string Holdtime
        {
            get { return holdtime; }
            set { if (holdtime == value) return; holdtime = value; NotifyPropertyChanged(); }
        }
        private int? abandoned;
        [Display(Order = 6)]
        [DisplayName("Abandoned")]
        [ReadOnly(true)]
        public int? Abandoned
        {
            get { return abandoned; }
            set { if (abandoned == value) return; abandoned = value; NotifyPropertyChanged(); }
        }
        private string abandonedHoldtime;
        [Display(Order = 7)]
        [DisplayName("Abandoned Holdtime")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public string AbandonedHoldtime
        {
            get { return abandonedHoldtime; }
            set { if (abandonedHoldtime == value) return; abandonedHoldtime = value; NotifyPropertyChanged(); }
        }
        private int? timeout;
        [Display(Order = 8)]
        [DisplayName("Timeout")]
        [ReadOnly(true)]
        public int? Timeout
        {
            get { return timeout; }
            set { if (timeout == value) return; timeout = value; NotifyPropertyChanged(); }
        }
        private int? callUnderCustomServiceLevel;
        [Display(Order = 9)]
        [DisplayName("Call under custom service level")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public int? CallUnderCustomServiceLevel
        {
            get { return callUnderCustomServiceLevel; }
            // Like CallOverCustomServiceLevel, this count is only stored; nothing in the class
            // relates it to Answered or to the other counts.
            set { if (callUnderCustomServiceLevel == value) return; callUnderCustomServiceLevel = value; NotifyPropertyChanged(); }
        }
        private int? callOverCustomServiceLevel;
        [Display(Order = 10)]
        [DisplayName("Call over custom service level")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        public int? CallOverCustomServiceLevel
        {
            get { return callOverCustomServiceLevel; }
            set { if (callOverCustomServiceLevel == value) return; callOverCustomServiceLevel = value; NotifyPropertyChanged(); }
        }
        private string caller;
        [Display(Order = 11)]
        [DisplayName("Caller")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string Caller
        {
            get { return caller; }
            set { if (caller == value) return; caller = value; NotifyPropertyChanged(); }
        }
        private string agent;
        [Display(Order = 12)]
        [DisplayName("Agent")]
        [ReadOnly(true)]
        public string Agent
        {
            get { return agent; }
            set { if (agent == value) return; agent = value; NotifyPropertyChanged(); }
        }

        private string agentName;
        [Display(Order = 13)]
        [DisplayName("Name")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string AgentName
        {
            get { return agentName; }
            set { if (agentName == value) return; agentName = value; NotifyPropertyChanged(); }
        }


        /// <summary>
        /// Decimal equality is numeric, so replacing 1.0m with 1.00m is treated as unchanged and
        /// raises no event even though the scale differs.
        /// </summary>
        private decimal? queueExtension;
        [DisplayName("Queue Extension")]
        [ReadOnly(true)]
        public decimal? QueueExtension
        {
            get { return queueExtension; }
            set { if (queueExtension == value) return; queueExtension = value; NotifyPropertyChanged(); }
        }
        private string queueName;
        [DisplayName("Queue Name")]
        [ReadOnly(true)]
        public string QueueName
        {
            get { return queueName; }
            set { if (queueName == value) return; queueName = value; NotifyPropertyChanged(); }
        }

        /// <summary>
        /// CallerMemberName makes the compiler pass the calling setter's property name, so setters
        /// call this with no argument; a caller outside a property must pass the name explicitly or
        /// the event carries its own member name.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            var args = new PropertyChangedEventArgs(propertyName);
            // The null-conditional call reads the delegate once and invokes it only when at least
            // one handler is attached; with none, the change is stored and nothing else happens.
            PropertyChanged?.Invoke(this, args);
        }
    }


}
