/*
 * Carries one normalized line as a bindable row. Each property has a backing field, and its setter
 * returns early when the value is unchanged; otherwise it raises PropertyChanged under the
 * property's own name. Display attributes drive grid column generation: Order fixes columns 1 to
 * 12, and AutoGenerateField = false keeps the five foreign ids out of the grid. ReadOnly(true)
 * blocks editing of every shown column. The mapping profile fills instances from NormalizedDTO
 * through these setters.
 */
using CashReseller.Contracts.Enums;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace Reseller.Presentations
{
    /// <summary>
    /// Read-only grid row for one normalized billing line of a period.
    /// </summary>
    public class Normalized : INotifyPropertyChanged
    {
        /// <summary>
        /// Fields start at their defaults (0, null, false, DateTime.MinValue). They are changed
        /// only through the setters, so every real change is announced.
        /// </summary>
        private int id;
        private int importedId;
        private int line;
        private int importLogId;
        private int wlOperatorId;
        private int companyId;
        private DateTime period;
        private int productId;
        private decimal priceExVat;
        private decimal rawPriceExVat;
        private decimal vat;
        private string msisdn;
        private string username;
        private UsageType usageType;
        private int usage;
        private bool hasErrors;
        private string errorMessage;

        /// <summary>
        /// Every setter compares before assigning. For example, setting Id to 5 twice raises
        /// PropertyChanged only once.
        /// </summary>
        [Display(Order = 1)]
        [ReadOnly(true)]
        public int Id
        {
            get => id;
            set
            {
                if (id == value)
                    return;
                id = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Hidden from the generated columns but still notifying, so code or bindings that read the
        /// id stay current.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public int ImportedId
        {
            get => importedId;
            set
            {
                if (importedId == value)
                    return;
                importedId = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 2)]
        [ReadOnly(true)]
        public int Line
        {
            get => line;
            set
            {
                if (line == value)
                    return;
                line = value;
                NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        public int ImportLogId
        {
            get => importLogId;
            set
            {
                if (importLogId == value)
                    return;
                importLogId = value;
                NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        public int WlOperatorId
        {
            get => wlOperatorId;
            set
            {
                if (wlOperatorId == value)
                    return;
                wlOperatorId = value;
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

        /// <summary>
        /// DateTime == compares ticks only, so a value that differs only in DateTimeKind counts as
        /// unchanged and raises no event.
        /// </summary>
        [Display(Order = 3)]
        [ReadOnly(true)]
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
        public int ProductId
        {
            get => productId;
            set
            {
                if (productId == value)
                    return;
                productId = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// decimal == compares numeric value, so 1.0 and 1.00 are equal and switching between them
        /// raises no event. RawPriceExVat follows as column 5.
        /// </summary>
        [Display(Order = 4)]
        [ReadOnly(true)]
        public decimal PriceExVat
        {
            get => priceExVat;
            set
            {
                if (priceExVat == value)
                    return;
                priceExVat = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 5)]
        [ReadOnly(true)]
        public decimal RawPriceExVat
        {
            get => rawPriceExVat;
            set
            {
                if (rawPriceExVat == value)
                    return;
                rawPriceExVat = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Vat is only stored and shown. Nothing in this class derives it from the two prices.
        /// </summary>
        [Display(Order = 6)]
        [ReadOnly(true)]
        public decimal Vat
        {
            get => vat;
            set
            {
                if (vat == value)
                    return;
                vat = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// string == compares content, so assigning an equal but separate string raises no event.
        /// Null to null also counts as unchanged.
        /// </summary>
        [Display(Order = 7)]
        [ReadOnly(true)]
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

        [Display(Order = 8)]
        [ReadOnly(true)]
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

        /// <summary>
        /// The enum comparison uses the underlying values, so only a real change of usage type
        /// notifies.
        /// </summary>
        [Display(Order = 9)]
        [ReadOnly(true)]
        public UsageType UsageType
        {
            get => usageType;
            set
            {
                if (usageType == value)
                    return;
                usageType = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 10)]
        [ReadOnly(true)]
        public int Usage
        {
            get => usage;
            set
            {
                if (usage == value)
                    return;
                usage = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// HasErrors and ErrorMessage are plain data columns. The class does not implement
        /// INotifyDataErrorInfo, so they drive no validation display.
        /// </summary>
        [Display(Order = 11)]
        [ReadOnly(true)]
        public bool HasErrors
        {
            get => hasErrors;
            set
            {
                if (hasErrors == value)
                    return;
                hasErrors = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 12)]
        [ReadOnly(true)]
        public string ErrorMessage
        {
            get => errorMessage;
            set
            {
                if (errorMessage == value)
                    return;
                errorMessage = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Null until something subscribes, typically the grid binding.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling property's name, so setters call this with no
        /// argument and a property rename keeps the event name right.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The null-conditional call makes raising the event a no-op when nothing is
            // subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
