using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Layout;

namespace Reseller.Presentations
{
    public class Imported_LorvaNo : INotifyPropertyChanged
    {
        /// <summary>
        /// Pack URI of the icon for the current ObjectState, or null when no icon applies;
        /// NotifyPropertyChanged rewrites it after every notification.
        /// </summary>
        private string objectStateImage;
        private int id;
        private int wlOperatorId;
        private int line;
        private string productType;
        private long clientNumber;
        private string clientName;
        private string invoiceNumber;
        private string msisdn;
        private DateTime startDate;
        private DateTime? endDate;
        private string invoiceText;
        private string invoiceTextExplaination;
        private decimal priceExVat;
        private decimal vat;
        private string usage;
        private string freeUnits;
        private string callTo;
        private string usageText;
        private decimal unitPrice;
        private string username;
        private DateTime lastEdit;
        private string lastEditUser;

        /// <summary>
        /// Setting this raises a notification for "ObjectState" and refreshes the icon, but because
        /// the name is excluded it never marks the row Modified itself; setting it back to
        /// Unchanged sets the icon to null.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get => objectState;
            set
            {
                if (objectState == value)
                    return;

                objectState = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get => objectStateImage;
            set 
            {
                // This equality check also ends the recursion in NotifyPropertyChanged: its second
                // write of the same icon path returns here without notifying again.
                if (objectStateImage == value)
                    return;
                objectStateImage = value;
                NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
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

        /// <summary>
        /// ReadOnly(false) lets a grid that honours the attribute edit this column; each edit then
        /// marks an Unchanged row Modified through NotifyPropertyChanged.
        /// </summary>
        [Display(Order = 2)]
        [ReadOnly(false)]
        [DisplayName("Line")]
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

        [Display(Order = 3)]
        [ReadOnly(false)]
        [DisplayName("Type")]
        public string ProductType
        {
            get => productType;
            set
            {
                if (productType == value)
                    return;
                productType = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 4)]
        [ReadOnly(false)]
        [DisplayName("Account Number")]
        public long ClientNumber
        {
            get => clientNumber;
            set
            {
                if (clientNumber == value)
                    return;
                clientNumber = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 5)]
        [ReadOnly(false)]
        [DisplayName("Account Name")]
        public string ClientName
        {
            get => clientName;
            set
            {
                if (clientName == value)
                    return;
                clientName = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 6)]
        [ReadOnly(false)]
        [DisplayName("Invoice Number")]
        public string InvoiceNumber
        {
            get => invoiceNumber;
            set
            {
                if (invoiceNumber == value)
                    return;
                invoiceNumber = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 7)]
        [ReadOnly(false)]
        [DisplayName("Phone Number")]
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
        [ReadOnly(false)]
        [DisplayName("Start Date")]
        public DateTime StartDate
        {
            get => startDate;
            set
            {
                if (startDate == value)
                    return;
                startDate = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 9)]
        [ReadOnly(false)]
        [DisplayName("End Date")]
        public DateTime? EndDate
        {
            get => endDate;
            set
            {
                // Nullable == is lifted: null to null is no change, while null to a date or a date
                // to null raises the event and can mark the row Modified.
                if (endDate == value)
                    return;
                endDate = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 10)]
        [ReadOnly(false)]
        [DisplayName("Text")]
        public string InvoiceText
        {
            get => invoiceText;
            set
            {
                if (invoiceText == value)
                    return;
                invoiceText = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 11)]
        [ReadOnly(false)]
        [DisplayName("Category Explaination")]
        public string InvoiceTextExplaination
        {
            get => invoiceTextExplaination;
            set
            {
                if (invoiceTextExplaination == value)
                    return;
                invoiceTextExplaination = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 12)]
        [ReadOnly(false)]
        [DisplayName("Price ex Vat")]
        public decimal PriceExVat
        {
            get => priceExVat;
            set
            {
                // Decimal == ignores scale, so changing 5.0 to 5.00 leaves the row Unchanged.
                if (priceExVat == value)
                    return;
                priceExVat = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 13)]
        [ReadOnly(false)]
        [DisplayName("Vat")]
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

        [Display(Order = 14)]
        [ReadOnly(false)]
        [DisplayName("Usage")]
        public string Usage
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

        [Display(Order = 15)]
        [ReadOnly(false)]
        [DisplayName("Free Units")]
        public string FreeUnits
        {
            get => freeUnits;
            set
            {
                if (freeUnits == value)
                    return;
                freeUnits = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 16)]
        [ReadOnly(false)]
        [DisplayName("Call To")]
        public string CallTo
        {
            get => callTo;
            set
            {
                if (callTo == value)
                    return;
                callTo = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 17)]
        [ReadOnly(false)]
        [DisplayName("Usage Details")]
        public string UsageText
        {
            get => usageText;
            set
            {
                if (usageText == value)
                    return;
                usageText = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 18)]
        [ReadOnly(false)]
        [DisplayName("Unit Price")]
        public decimal UnitPrice
        {
            get => unitPrice;
            set
            {
                if (unitPrice == value)
                    return;
                unitPrice = value;
                NotifyPropertyChanged();
            }
        }


        [Display(Order = 19)]
        [ReadOnly(false)]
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

        /// <summary>
        /// Read-only in the grid, but setting it from code still goes through NotifyPropertyChanged
        /// and so also marks an Unchanged row Modified.
        /// </summary>
        [Display(Order = 20)]
        [ReadOnly(true)]
        [DisplayName("Last Edit")]
        public DateTime LastEdit
        {
            get => lastEdit;
            set
            {
                if (lastEdit == value)
                    return;
                lastEdit = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 21)]
        [ReadOnly(true)]
        [DisplayName("Last Edit By")]
        public string LastEditUser
        {
            get => lastEditUser;
            set
            {
                if (lastEditUser == value)
                    return;
                lastEditUser = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Each call raises the event first, then updates the state, then the icon, so subscribers
        /// see the property change while ObjectState still holds its earlier value. Trace for
        /// editing Usage on an Unchanged row: PropertyChanged("Usage") fires, then ObjectState
        /// becomes Modified. Its setter re-enters here, raises PropertyChanged("ObjectState") and
        /// sets the Modified icon, which re-enters once more for "ObjectStateImage". Back in the
        /// outer call, the icon is written again with the same path and the setter returns early.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // Without ObjectState in this list, setting the state back to Unchanged would
            // immediately flip it to Modified; without ObjectStateImage, clearing the icon on an
            // Unchanged row would do the same.
            var except = new List<string>() { "ObjectState", "IsExpanded", "ObjectStateImage" };
            // Only Unchanged moves to Modified, so Added and Deleted rows keep their state when
            // edited, and an already Modified row is not set again.
            if (!except.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
                ObjectState = ObjectState.Modified;

            // WPF pack URI base for images compiled as resources into the Reseller assembly under
            // Layout/Images.
            var url = "pack://application:,,,/Reseller;component/Layout/Images/";
            switch (ObjectState)
            {
                case ObjectState.Modified: ObjectStateImage = url + "Modified.png"; break;
                case ObjectState.Added: ObjectStateImage = url + "Added.png"; break;
                case ObjectState.Deleted: ObjectStateImage = url + "Deleted.png"; break;
                // Unchanged, and any state not listed above, shows no icon.
                default: ObjectStateImage = null; break;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Starts Unchanged so a freshly constructed row shows no icon until a tracked property
        /// changes.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;
    }
}
