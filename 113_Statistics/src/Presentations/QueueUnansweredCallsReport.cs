/*
 * Holds one row of a list of unanswered queue calls: when the call happened, a number and a name,
 * how long it waited, and the queue it belongs to. Each setter compares the new value with its
 * field, returns on equality, and otherwise stores it and raises PropertyChanged under its own
 * name through NotifyPropertyChanged.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls;
using WpfControls.Attributes;

namespace Statistics.Presentations
{
    public class QueueUnansweredCallsReport : INotifyPropertyChanged
    {
        private DateTime date;
        private string number;
        private string name;
        /// <summary>
        /// The wait time is kept as preformatted text, so the setter compares strings, not
        /// durations.
        /// </summary>
        private string waitTime;
        private decimal? queueExtension;
        private string queueName;

        /// <summary>
        /// Unlike the monthly report, Date here has no format attribute and sizes to its cells.
        /// Number and Name carry no width attribute at all.
        /// </summary>
        [Display(Order = 1)]
        [DisplayName("Date")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToCells)]
        [ReadOnly(true)]
        public DateTime Date
        {
            get => this.date;
            set
            {
                // DateTime == compares ticks, so a value with a different Kind but the same
                // instant does not raise an event.
                if (this.date == value) return;
                this.date = value;
                this.NotifyPropertyChanged();
            }
        }

        [Display(Order = 2)]
        [DisplayName("Number")]
        [ReadOnly(true)]
        public string Number
        {
            get => this.number;
            set
            {
                if (this.number == value) return;
                this.number = value;
                this.NotifyPropertyChanged();
            }
        }
        
        [Display(Order = 3)]
        [DisplayName("Name")]
        [ReadOnly(true)]
        public string Name
        {
            get => this.name;
            set
            {
                if (this.name == value) return;
                this.name = value;
                this.NotifyPropertyChanged();
            }
        }

        [Display(Order = 4)]
        [DisplayName("Waittime")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public string WaitTime
        {
            get => this.waitTime;
            set
            {
                if (this.waitTime == value) return;
                this.waitTime = value;
                this.NotifyPropertyChanged();
            }
        }
        
        /// <summary>
        /// The queue columns have no Display Order. The nullable extension lets a row exist without
        /// one.
        /// </summary>
        [DisplayName("Queue Extension")]
        [ReadOnly(true)]
        public decimal? QueueExtension
        {
            get => this.queueExtension;
            set
            {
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

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged([CallerMemberName]string propertyName = "")
        {
            // Invoking only when a handler is attached avoids a NullReferenceException for rows
            // that no binding has subscribed to.
            if (this.PropertyChanged != null) this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        
    }
}
