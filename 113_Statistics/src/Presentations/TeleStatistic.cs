/*
 * Holds one tele statistic line for a data grid: a numeric category, a name, a hidden product name
 * and an amount shown under the caption Value. Each setter raises PropertyChanged only when the
 * value really changes. StatisticMapping maps the class both to TeleStatisticDTO and to
 * DravilorTeleStatistic.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Attributes;
using WpfControls.Base;
using WpfControls.Helpers;

namespace Statistics.Presentations
{
    public class TeleStatistic : INotifyPropertyChanged
    {
        #region Private properties

        private decimal category;
        private string name;
        private string productName;
        private decimal amount;


        #endregion Private properties

        #region Public properties

        /// <summary>
        /// Category is a non-nullable decimal, so an unset row shows 0. Its column has a fixed
        /// width of 75, where the queue report rows use Auto or Star widths.
        /// </summary>
        [Display(Order = 1)]
        [DisplayViewLength(Width = 75)]
        [DisplayName("Category")]
        [ReadOnly(true)]
        public decimal Category
        {
            get { return category; }
            set
            {
                if (category == value) return;
                category = value;
                NotifyPropertyChanged("Category");
            }
        }

        [Display(Order = 2)]
        [DisplayViewLength(Width = 300)]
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
        /// AutoGenerateField false keeps ProductName out of the generated columns, yet it still
        /// raises change notifications for code that binds to it directly.
        /// </summary>
        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public string ProductName
        {
            get { return productName; }
            set
            {
                if (productName == value) return;
                productName = value;
                NotifyPropertyChanged("ProductName");
            }
        }

        /// <summary>
        /// Display orders run 1, 2 and then 4; with ProductName not generated, Value follows Name
        /// directly.
        /// </summary>
        [Display(Order = 4)]
        [DisplayViewLength(Width = 200)]
        [DisplayName("Value")]
        [ReadOnly(true)]
        public decimal Amount
        {
            get { return amount; }
            set
            {
                if (amount == value) return;
                amount = value;
                NotifyPropertyChanged("Amount");
            }
        }
        #endregion Public properties

        #region Other members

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
