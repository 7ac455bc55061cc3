/*
 * Holds one row of a read-only statistics grid: a decimal category, two names and a decimal
 * amount. Each value sits in a private field behind a property that raises PropertyChanged only
 * when an assignment changes it. The attributes give column order, headers, a read-only flag and a
 * fixed width.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Attributes;

namespace Statistics.Presentations
{
    public class DravilorTeleStatistic : INotifyPropertyChanged
    {
        [Display(Order = 1)]
        [DisplayViewLength(Width = 75)]
        [DisplayName("Category")]
        [ReadOnly(true)]
        public decimal Category
        {
            get => category;
            set
            {
                // decimal equality ignores trailing zeros, so assigning 1.50 when 1.5 is stored
                // counts as no change: no event fires and the stored scale stays as it was.
                if (category == value) return;
                category = value;
                NotifyPropertyChanged();
            }
        }
        private decimal category;

        [Display(Order = 2)]
        [DisplayViewLength(Width = 300)]
        [DisplayName("Name")]
        [ReadOnly(true)]
        public string Name
        {
            get => name;
            set
            {
                if (name == value) return;
                name = value;
                NotifyPropertyChanged();
            }
        }
        private string name;

        [Display(Order = 3)]
        [DisplayViewLength(Width = 300)]
        [DisplayName("Product Name")]
        [ReadOnly(true)]
        public string ProductName
        {
            get => productName;
            set
            {
                if (productName == value) return;
                productName = value;
                NotifyPropertyChanged();
            }
        }
        private string productName;

        [Display(Order = 4)]
        [DisplayViewLength(Width = 200)]
        [DisplayName("Value")]
        [ReadOnly(true)]
        public decimal Amount
        {
            get => amount;
            set
            {
                if (amount == value) return;
                amount = value;
                NotifyPropertyChanged();
            }
        }
        private decimal amount;

        /// <summary>
        /// CallerMemberName fills propertyName with the calling setter's property name, so setters
        /// pass no argument. With no subscribers, nothing is raised.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
