/*
 * Holds one editable name-and-value pair as a grid row, with attributes that set column order,
 * header text, automatic width and editability. Each setter compares strings by value and raises
 * PropertyChanged only on a real change. Unlike WhitelabelContractConfig, it tracks no edit state.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls;
using WpfControls.Attributes;

namespace OfferSystem.Models
{
    public class SimplePlaceholder : INotifyPropertyChanged
    {
        private string name;
        private string placeholderValue;

        /// <summary>
        /// Notifies property change
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(
                this,
                new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Order 1 puts Name before Value, and ReadOnly(false) marks both columns as editable.
        /// </summary>
        [Display(Order = 1)]
        [DisplayName("Name")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public string Name
        {
            get { return name; }
            set
            {
                if (name != value)
                {
                    name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        [Display(Order = 2)]
        [DisplayName("Value")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public string Value
        {
            get { return placeholderValue; }
            set
            {
                if (placeholderValue != value)
                {
                    placeholderValue = value;
                    NotifyPropertyChanged("Value");
                }
            }
        }
    }
}
