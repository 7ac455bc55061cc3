/*
 * Holds one row of an inbound call report, a number and how many calls it had, as a bindable item
 * marked read-only. Each setter stores a differing value and then raises PropertyChanged with its
 * own name through NotifyPropertyChanged.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Attributes;

namespace Statistics.Presentations
{
    public class CDRInboundCallReport : INotifyPropertyChanged
    {
        /// <summary>
        /// Nullable, so a number can be listed with no count; the setter treats null and 0 as
        /// different values.
        /// </summary>
        private int? calls;
        private string number;

        [Display(Order = 1)]
        [DisplayName("Calls")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        public int? Calls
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

        [Display(Order = 2)]
        [DisplayName("Number")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        public string Number
        {
            get { return number; }
            set
            {
                if (number == value)
                    return;
                number = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// With no handler attached, the call does nothing.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
