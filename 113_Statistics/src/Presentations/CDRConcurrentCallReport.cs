/*
 * Holds one row of a concurrent-call report, a call count with its date, as a bindable item marked
 * read-only. Setters raise PropertyChanged through NotifyPropertyChanged only when the new value
 * differs from the stored one.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Attributes;

namespace Statistics.Presentations
{
    public class CDRConcurrentCallReport : INotifyPropertyChanged
    {
        private int calls;
        private DateTime date;

        [Display(Order = 1)]
        [DisplayName("Calls")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        public int Calls
        {
            get { return calls; }
            set
            {
                if (calls == value)
                    return;
                calls = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The date is shown in day/month/year order; the value still carries its time of day, but
        /// that format does not show it.
        /// </summary>
        [Display(Order = 2)]
        [DisplayName("Date")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToCells)]
        [DisplayDataFormat(Format = "dd/MM/yyyy")]
        public DateTime Date
        {
            get { return date; }
            set
            {
                // DateTime equality compares ticks, so two values on the same day but at different
                // times count as a change.
                if (date == value)
                    return;
                date = value;
                NotifyPropertyChanged();
            }
        }

        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
