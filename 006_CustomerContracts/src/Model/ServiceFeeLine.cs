/*
 * A bindable row describing one service fee for a company. Each property keeps a private field and
 * raises PropertyChanged with its own name only when a new value differs from the stored one.
 * There is no constructor logic, no computed value and no change tracking, so the object holds
 * whatever its setters were last given.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ContractRating.Contracts.Enums;

namespace CustomerContracts.Model
{
    public class ServiceFeeLine : INotifyPropertyChanged
    {
        /// <summary>
        /// CompanyId and CompanyName are set separately; nothing here keeps the name in step with
        /// the id.
        /// </summary>
        private int companyId;
        public int CompanyId
        {
            get
            {
                return companyId;
            }
            set
            {
                // Every setter in this class uses this guard, so assigning the current value again
                // notifies no one. Strings compare by content.
                if (companyId != value)
                {
                    companyId = value;
                    NotifyPropertyChanged("CompanyId");
                }
            }
        }

        private string companyName;
        public string CompanyName
        {
            get
            {
                return companyName;
            }
            set
            {
                if (companyName != value)
                {
                    companyName = value;
                    NotifyPropertyChanged("CompanyName");
                }
            }
        }

        private string invoiceText;
        public string InvoiceText 
        {
            get
            {
                return invoiceText;
            }

            set
            {
                if (invoiceText != value)
                {
                    invoiceText = value;
                    NotifyPropertyChanged("InvoiceText");
                }
            }
        }


        private decimal invoiceAmount;
        public decimal InvoiceAmount
        {
            get
            {
                return invoiceAmount;
            }

            set
            {
                if (invoiceAmount != value)
                {
                    invoiceAmount = value;
                    NotifyPropertyChanged("InvoiceAmount");
                }
            }
        }

        /// <summary>
        /// Amount holds a whole number and InvoiceAmount a decimal. They are set independently, and
        /// neither is derived from the other.
        /// </summary>
        private int amount;
        public int Amount
        {
            get
            {
                return amount;
            }

            set
            {
                if (amount != value)
                {
                    amount = value;
                    NotifyPropertyChanged("Amount");
                }
            }
        }

        private InvoiceUsageType type;
        public InvoiceUsageType Type
        {
            get
            {
                return type;
            }

            set
            {
                if (type != value)
                {
                    type = value;
                    NotifyPropertyChanged("Type");
                }
            }
        }

        private AmountType amountType;
        public AmountType AmountType
        {
            get
            {
                return amountType;
            }

            set
            {
                if (amountType != value)
                {
                    amountType = value;
                    NotifyPropertyChanged("AmountType");
                }
            }
        }

        /// <summary>
        /// Starts at the zero value of the enum until a setter assigns one.
        /// </summary>
        private SubscriptionType subscriptionType;

        public SubscriptionType SubscriptionType
        {
            get
            {
                return subscriptionType;
            }

            set
            {
                if (subscriptionType != value)
                {
                    subscriptionType = value;
                    NotifyPropertyChanged("SubscriptionType");
                }
            }
        }

        private string service;
        public string Service {
            get
            {
                return service;
            }
            set
            {
                if (service != value)
                {
                    service = value;
                    NotifyPropertyChanged("Service");
                }
            }
        }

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
    }
}
