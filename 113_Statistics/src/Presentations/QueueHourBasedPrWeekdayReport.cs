/*
 * Holds one row for a queue made of an hour label and one nullable integer per weekday, from
 * Sunday through Saturday. Each setter writes its backing field and calls NotifyPropertyChanged
 * only when the value differs, and that call raises PropertyChanged with the caller's property
 * name. The attributes give header text, display order and ReadOnly(true), but no
 * DisplayViewLength sizing appears in this row.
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
    /// Class used to contain hourly call counts per weekday for a queue.
    /// </summary>
    [Serializable()]
    public class QueueHourBasedPrWeekdayReport : INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// Hour is text, not a number, so the setter compares it ordinally. "9" and "09" count as
        /// different values, and a consumer sorting on this property gets text order.
        /// </summary>
        [Display(Order = 2)]
        [DisplayName("Hour")]
        [ReadOnly(true)]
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
        /// The weekday columns take orders 2 to 8 from Sunday to Saturday, so the week starts on
        /// Sunday in display order.
        /// </summary>
        [Display(Order = 2)]
        [DisplayName("Sunday")]
        [ReadOnly(true)]
        public int? Sunday
        {
            get
            {
                return sunday;
            }
            set
            {
                // Int? equality is lifted: null equals null, but null and 0 differ. Clearing a
                // stored 0 to null therefore raises an event, and a null cell stays distinct from
                // a zero count.
                if(sunday == value) { return; }
                sunday = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 3)]
        [DisplayName("Monday")]
        [ReadOnly(true)]
        public int? Monday
        {
            get
            {
                return monday;
            }
            set
            {
                if(monday == value) { return; }
                monday = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 4)]
        [DisplayName("Tuesday")]
        [ReadOnly(true)]
        public int? Tuesday
        {
            get
            {
                return tuesday;
            }
            set
            {
                if(tuesday == value) { return; }
                tuesday = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 5)]
        [DisplayName("Wednesday")]
        [ReadOnly(true)]
        public int? Wednesday
        {
            get
            {
                return wednesday;
            }
            set
            {
                if(wednesday == value) { return; }
                wednesday = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 6)]
        [DisplayName("Thursday")]
        [ReadOnly(true)]
        public int? Thursday
        {
            get
            {
                return thursday;
            }
            set
            {
                if(thursday == value) { return; }
                thursday = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 7)]
        [DisplayName("Friday")]
        [ReadOnly(true)]
        public int? Friday
        {
            get
            {
                return friday;
            }
            set
            {
                if(friday == value) { return; }
                friday = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 8)]
        [DisplayName("Saturday")]
        [ReadOnly(true)]
        public int? Saturday
        {
            get
            {
                return saturday;
            }
            set
            {
                if(saturday == value) { return; }
                saturday = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The queue identity properties carry no Display(Order), unlike the hour and weekday
        /// columns.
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
                // Decimal comparison ignores scale, so assigning 12.0 over a stored 12 is treated
                // as no change.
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
        /// <summary>
        /// A setter calling this without an argument reports its own property name through
        /// CallerMemberName.
        /// </summary>
        protected void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // When there are no subscribers this call does nothing; otherwise handlers run
            // synchronously before the setter returns.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;

        #region Private members
        /// <summary>
        /// All fields start as null, so a row that is never filled shows empty cells rather than
        /// zeros.
        /// </summary>
        private string hour;
        private int? sunday;
        private int? monday;
        private int? tuesday;
        private int? wednesday;
        private int? thursday;
        private int? friday;
        private int? saturday;
        private decimal? queueExtension;
        private string queueName;
        #endregion Private members

    }
}
