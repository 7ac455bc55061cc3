/*
 * A read-only grid row for one call record. Every displayed property carries ReadOnly and a
 * DisplayName, and Display Order 1 to 12 fixes the column sequence, while CommunicationAreaId is
 * kept out of the generated columns. Each setter raises PropertyChanged with its own name only
 * when the value actually changes. FinalInvoiceAmount is derived from the two invoice amounts on
 * each read.
 */
using ContractRating.Contracts.Enums;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Attributes;

namespace CustomerContracts.Model
{
    public class StatisticCDR : INotifyPropertyChanged
    {
        private long id;
        /// <summary>
        /// Unlike the other displayed columns, Id has no Display Order.
        /// </summary>
        [DisplayName("Id")]
        [ReadOnly(true)]
        public long Id
        {
            get { return id; }
            set
            {
                if (id != value)
                {
                    id = value;
                    NotifyPropertyChanged("Id");
                }
            }
        }

        private DateTime utcTimeOfCall;
        [Display(Order = 1)]
        [DisplayName("Start Time")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToCells)]
        [ReadOnly(true)]
        public DateTime UtcTimeOfCall
        {
            get { return utcTimeOfCall; }
            set
            {
                // DateTime equality compares ticks only, so a value with the same ticks but a
                // different Kind raises no event.
                if (utcTimeOfCall != value)
                {
                    utcTimeOfCall = value;
                    NotifyPropertyChanged("UtcTimeOfCall");
                }
            }
        }

        private string fromNumber;
        [Display(Order = 2)]
        [DisplayName("From Number")]
        [ReadOnly(true)]
        public string FromNumber
        {
            get { return fromNumber; }
            set
            {
                // Strings compare by content. A change between null and any number string raises
                // an event.
                if (fromNumber != value)
                {
                    fromNumber = value;
                    NotifyPropertyChanged("FromNumber");
                }
            }
        }

        private string toNumber;
        [Display(Order = 3)]
        [DisplayName("To Number")]
        [ReadOnly(true)]
        public string ToNumber
        {
            get { return toNumber; }
            set
            {
                if (toNumber != value)
                {
                    toNumber = value;
                    NotifyPropertyChanged("ToNumber");
                }
            }
        }

        private string fromCountry;
        [Display(Order = 4)]
        [DisplayName("From Country")]
        [ReadOnly(true)]
        public string FromCountry
        {
            get { return fromCountry; }
            set
            {
                if (fromCountry != value)
                {
                    fromCountry = value;
                    NotifyPropertyChanged("FromCountry");
                }
            }
        }

        private string toCountry;
        [Display(Order = 5)]
        [DisplayName("To Country")]
        [ReadOnly(true)]
        public string ToCountry
        {
            get { return toCountry; }
            set
            {
                if (toCountry != value)
                {
                    toCountry = value;
                    NotifyPropertyChanged("ToCountry");
                }
            }
        }

        private double duration;
        [Display(Order = 6)]
        [DisplayName("Duration")]
        [ReadOnly(true)]
        public double Duration
        {
            get { return duration; }
            set
            {
                // Doubles compare exactly, so any difference, however small, raises an event. NaN
                // never equals itself, so assigning NaN raises an event every time.
                if (duration != value)
                {
                    duration = value;
                    NotifyPropertyChanged("Duration");
                }
            }
        }

        private double coveredDuration;
        [Display(Order = 7)]
        [DisplayName("Covered Duration")]
        [ReadOnly(true)]
        public double CoveredDuration
        {
            get { return coveredDuration; }
            set
            {
                // Follows the same exact comparison as Duration. Both durations are stored
                // separately, and nothing here relates one to the other.
                if (coveredDuration != value)
                {
                    coveredDuration = value;
                    NotifyPropertyChanged("CoveredDuration");
                }
            }
        }

        private AmountType amountType;
        [Display(Order = 8)]
        [DisplayName("Duration Type")]
        [ReadOnly(true)]
        public AmountType AmountType
        {
            get { return amountType; }
            set
            {
                if (amountType != value)
                {
                    amountType = value;
                    NotifyPropertyChanged("AmountType");
                }
            }
        }

        private decimal invoiceAmount;
        [Display(Order = 9)]
        [DisplayName("Invoice Amount")]
        [ReadOnly(true)]
        public decimal InvoiceAmount
        {
            get { return invoiceAmount; }
            set
            {
                if (invoiceAmount != value)
                {
                    invoiceAmount = value;
                    NotifyPropertyChanged("InvoiceAmount");
                }
            }
        }

        private decimal coveredInvoiceAmount;
        [Display(Order = 10)]
        [DisplayName("Covered Invoice Amount")]
        [ReadOnly(true)]
        public decimal CoveredInvoiceAmount
        {
            get { return coveredInvoiceAmount; }
            set
            {
                if (coveredInvoiceAmount != value)
                {
                    coveredInvoiceAmount = value;
                    NotifyPropertyChanged("CoveredInvoiceAmount");
                }
            }
        }

        /// <summary>
        /// Computed on each read, with no field or event of its own. For example, InvoiceAmount
        /// 10.00 and CoveredInvoiceAmount 2.50 give 7.50. A covered amount above the invoice amount
        /// gives a negative result.
        /// </summary>
        [Display(Order = 11)]
        [DisplayName("Final Invoice Amount")]
        [ReadOnly(true)]
        public decimal FinalInvoiceAmount => InvoiceAmount - CoveredInvoiceAmount;

        private string poolName;
        [Display(Order = 12)]
        [DisplayName("Pool")]
        [ReadOnly(true)]
        public string PoolName
        {
            get { return poolName; }
            set
            {
                if (poolName != value)
                {
                    poolName = value;
                    NotifyPropertyChanged("PoolName");
                }
            }
        }

        /// <summary>
        /// Hidden from generated columns. Null counts as a value, so changing from null to 3 or
        /// from 3 to null raises an event, while null to null does not.
        /// </summary>
        private int? communicationAreaId;
        [Display(AutoGenerateField = false)]
        public int? CommunicationAreaId
        {
            get { return communicationAreaId; }
            set
            {
                if (communicationAreaId != value)
                {
                    communicationAreaId = value;
                    NotifyPropertyChanged("CommunicationAreaId");
                }
            }
        }

        #region
        // The event.
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every setter passes its name explicitly. The null check skips raising the event when
        /// there are no subscribers.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
