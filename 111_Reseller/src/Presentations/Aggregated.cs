using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace Reseller.Presentations
{
    public class Aggregated : INotifyPropertyChanged
    {
        private DateTime period;
        private int companyId;
        private string companyName;
        private string msisdn;
        private string productName;
        private string username;
        private decimal costPriceSum;
        private decimal salesPriceSum;

        [Display(Order = 1)]
        [ReadOnly(true)]
        [DisplayName("Period")]
        public DateTime Period
        {
            get => period;
            set
            {
                if (period == value)
                    return;
                period = value;
                NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        public int CompanyId
        {
            get => companyId;
            set
            {
                if (companyId == value)
                    return;
                companyId = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 2)]
        [ReadOnly(true)]
        [DisplayName("Company")]
        public string CompanyName
        {
            get => companyName;
            set
            {
                // String == compares contents, so assigning an equal string, or null over null,
                // raises no event.
                if (companyName == value)
                    return;
                companyName = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 3)]
        [ReadOnly(true)]
        [DisplayName("Msisdn")]
        public string Msisdn
        {
            get => msisdn;
            set
            {
                if (msisdn == value)
                    return;
                msisdn = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 4)]
        [ReadOnly(true)]
        [DisplayName("Product")]
        public string ProductName
        {
            get => productName;
            set
            {
                if (productName == value)
                    return;
                productName = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 5)]
        [ReadOnly(true)]
        [DisplayName("Username")]
        public string Username
        {
            get => username;
            set
            {
                if (username == value)
                    return;
                username = value;
                NotifyPropertyChanged();
            }
        }


        [Display(Order = 6)]
        [ReadOnly(true)]
        [DisplayName("Cost Price")]
        public decimal CostPriceSum
        {
            get => costPriceSum;
            set
            {
                // Decimal == compares numeric value, so replacing 10.0 with 10.00 counts as no
                // change and the stored scale stays 10.0.
                if (costPriceSum == value)
                    return;
                costPriceSum = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 7)]
        [ReadOnly(true)]
        [DisplayName("Sales Price")]
        public decimal SalesPriceSum
        {
            get => salesPriceSum;
            set
            {
                if (salesPriceSum == value)
                    return;
                salesPriceSum = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// CallerMemberName makes each setter pass its own property name, for example
        /// "SalesPriceSum", which is the name bindings match on.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // With no subscribers the event is null and the call does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
