/*
 * Holds one row of the unanswered-calls report that uses no filter, with attribute metadata a data
 * grid reads to name the columns, order the first four and lock all of them against editing. Each
 * setter raises PropertyChanged only when the new value differs, so bound cells refresh once per
 * real change. StatisticMapping fills it from QueueUnansweredCallsWithoutFilterReportDTO.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Attributes;
using WpfControls.Base;
using WpfControls.Helpers;

namespace Statistics.Presentations
{
    /// <summary>
    /// Read-only grid row for an unanswered call with no filter applied.
    /// </summary>
    public class QueueUnansweredCallsWithoutFilterReport : INotifyPropertyChanged
    {
        #region Private properties

        private DateTime date;
        private string number;
        private string name;
        private string waitTime;
        private decimal? queueExtension;
        private string queueName;

        #endregion Private properties

        #region Public properties

        [Display(Order = 1)]
        [DisplayName("Date")]
        [ReadOnly(true)]
        public DateTime Date
        {
            get { return date; }
            set
            {
                if (date == value) return;
                date = value;
                NotifyPropertyChanged("Date");
            }
        }

        [Display(Order = 2)]
        [DisplayName("Number")]
        [ReadOnly(true)]
        public string Number
        {
            get { return number; }
            set
            {
                if (number == value) return;
                number = value;
                NotifyPropertyChanged("Number");
            }
        }

        [Display(Order = 3)]
        [DisplayName("Name")]
        [ReadOnly(true)]
        public string Name
        {
            get { return name; }
            set
            {
                if (name == value) return;
                name = value;
                NotifyPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Wait time is kept as text, so the row does no time arithmetic and a sort on this column
        /// compares strings. Auto width sizes the column to its content.
        /// </summary>
        [Display(Order = 4)]
        [DisplayName("Waittime")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string WaitTime
        {
            get { return waitTime; }
            set
            {
                if (waitTime == value) return;
                waitTime = value;
                NotifyPropertyChanged("WaitTime");
            }
        }


        /// <summary>
        /// Unlike the four columns above, the queue columns carry no Display Order.
        /// </summary>
        [DisplayName("Queue Extension")]
        [ReadOnly(true)]
        public decimal? QueueExtension
        {
            get { return queueExtension; }
            set
            {
                // This is a nullable comparison: null against null counts as equal and returns
                // early, while null against 0 does not. A first value, or clearing back to null,
                // still notifies.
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
        /// The setters pass the property name explicitly; CallerMemberName only supplies a name
        /// when a caller omits it. With no subscribers the event is null and the call does nothing.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion Other members

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Events
    }
}
