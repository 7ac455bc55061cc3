/*
 * Wraps one summed overdraft line from a DTO as a bindable object. The DTO constructor copies each
 * value into a private field, and each property setter raises PropertyChanged with its own name
 * only when the new value differs from the stored one. UsageText builds display text from Amount
 * or Usage, depending on AmountType. MissingInEconomic has no DTO source, so it changes only
 * through its setter. Changes stay in this object and are never written back to the DTO.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ContractRating.Contracts.DTOs;
using ContractRating.Contracts.Enums;

namespace CustomerContracts.Model
{
    public class OverdraftSummedLine : INotifyPropertyChanged
    {
        /// <summary>
        /// Reference to the DTO this line was built from. Setters change only this object's fields,
        /// never this DTO. The parameterless constructor leaves it null.
        /// </summary>
        private OverdraftSummedLineDTO dto;

        /// <summary>
        /// Leaves every field at its default: zero for numbers, null for strings, false for flags
        /// and the zero value of each enum.
        /// </summary>
        public OverdraftSummedLine() {}

        /// <summary>
        /// Stores the DTO reference and copies its values into the properties; MissingInEconomic,
        /// which the DTO does not hold, keeps its default.
        /// </summary>
        public OverdraftSummedLine(OverdraftSummedLineDTO dto) 
        {
            this.dto = dto;
            // Fields are assigned directly rather than through the properties, so building from a
            // DTO raises no PropertyChanged events.
            id = dto.Id;
            overdraftReportId = dto.OverdraftReportId;
            invoiceText = dto.InvoiceText;
            invoiceAmount = dto.InvoiceAmount;
            usage = dto.Usage;
            // Amount is stored as an int. If the DTO value is a fractional number, Convert.ToInt32
            // rounds it to the nearest integer with halves going to even, so 2.5 becomes 2 and 3.5
            // becomes 4. A value outside the int range throws OverflowException.
            amount = Convert.ToInt32(dto.Amount);
            type = dto.Type;
            amountType = dto.AmountType;
            economicProductId = dto.EconomicProductId;
            markedAsDeleted = dto.MarkedAsDeleted;
            creationType = dto.CreationType;
        }

        private int id;
        public int Id 
        {
            get 
            { 
                return id; 
            }
            set 
            {
                // Every setter in this class uses this guard, so assigning the current value again
                // notifies no one.
                if (id != value)
                {
                    id = value;
                    NotifyPropertyChanged("Id");
                }
            }
        }

        private int overdraftReportId;
        public int OverdraftReportId 
        {
            get 
            { 
                return overdraftReportId; 
            }
            set 
            {
                if (overdraftReportId != value)
                {
                    overdraftReportId = value;
                    NotifyPropertyChanged("OverdraftReportId");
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
                // For strings, != compares content, so assigning an equal string from another
                // source raises no event. A change between null and any string does raise one.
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

        private long usage;
        public long Usage
        {
            get
            {
                return usage;
            }

            set
            {
                if (usage != value)
                {
                    usage = value;
                    NotifyPropertyChanged("Usage");
                }
            }
        }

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

        /// <summary>
        /// Computed from the fields on each read, with no field or change event of its own. When
        /// AmountType is AMOUNT it shows amount, otherwise usage, followed by the enum name in
        /// lower case and a full stop. For example, amount 12 with AmountType.AMOUNT gives "12
        /// amount.".
        /// </summary>
        public string UsageText
        {
            get
            {
                if (amountType == AmountType.AMOUNT)
                    return amount.ToString() + " " + amountType.ToString().ToLower() + ".";
                else
                    return usage.ToString() + " " + amountType.ToString().ToLower() + ".";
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

        private string economicProductId;
        public string EconomicProductId
        {
            get
            {
                return economicProductId;
            }
            set
            {
                if (economicProductId != value)
                {
                    economicProductId = value;
                    NotifyPropertyChanged("EconomicProductId");
                }
            }
        }

        private bool missingInEconomic;
        public bool MissingInEconomic
        {
            get
            {
                return missingInEconomic;
            }

            set
            {
                if (missingInEconomic != value)
                {
                    missingInEconomic = value;
                    NotifyPropertyChanged("MissingInEconomic");
                }
            }
        }

        private bool markedAsDeleted;
        public bool MarkedAsDeleted
        {
            get
            {
                return markedAsDeleted;
            }

            set
            {
                if (markedAsDeleted != value)
                {
                    markedAsDeleted = value;
                    NotifyPropertyChanged("MarkedAsDeleted");
                }
            }
        }
        private CreationType creationType;
        public CreationType CreationType
        {
            get { return creationType; }
            set
            {
                if (creationType != value)
                {
                    creationType = value;
                    NotifyPropertyChanged("CreationType");
                }
            }
        }
        // The event.
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every setter passes its name explicitly, so the CallerMemberName default is not relied
        /// on. The null check skips raising the event when there are no subscribers.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
