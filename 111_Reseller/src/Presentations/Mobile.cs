/*
 * Models one mobile number record in an editable grid and tracks whether it has been edited. Each
 * setter stores a changed value and calls NotifyPropertyChanged. That method raises
 * PropertyChanged, promotes ObjectState from Unchanged to Modified for most properties, and then
 * sets ObjectStateImage to match the state. ObjectState and ObjectStateImage are notifying
 * properties themselves, so the promotion re-enters NotifyPropertyChanged before the outer call
 * finishes. CalculateCostPrice and CalculateCostPricePercentage each derive one of cost price and
 * cost percentage from the other and the monthly fee. Their results go through the same setters,
 * so they also mark the row Modified.
 */
using WpfControls.Layout;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Reseller.Presentations
{
    public class Mobile : INotifyPropertyChanged
    {
        /// <summary>
        /// New instances start Unchanged with no image. Because most setters promote Unchanged to
        /// Modified, filling a fresh instance through its setters leaves it Modified unless
        /// ObjectState is set back to Unchanged afterward.
        /// </summary>
        ObjectState objectState = ObjectState.Unchanged;

        string objectStateImage;

        int id;
        int wlOperatorId;
        int companyId;

        /// <summary>
        /// InvoiceCompanyId may stay null while CompanyId always holds an int; in the setter, null
        /// compares unequal to any id.
        /// </summary>
        int? invoiceCompanyId;
        int productId;
        string companyName;
        string invoiceCompanyName;
        string productName;
        string msisdn;
        string externalCompanyId;
        DateTime activated;
        string invoiceText;
        /// <summary>
        /// The three money fields are nullable, and each calculation method does nothing while a
        /// value it reads is null.
        /// </summary>
        decimal? costPrice;
        decimal? costPricePercent;
        decimal? monthlyFee;
        DateTime? closed;
        DateTime? bindingEndDate;
        DateTime created;
        string createdUser;
        DateTime? lastEdit;
        string lastEditUser;

        /// <summary>
        /// Hidden from generated columns; setting it still notifies, which re-enters
        /// NotifyPropertyChanged and recomputes ObjectStateImage.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get { return objectState; }
            set
            {
                if (objectState == value)
                    return;

                this.objectState = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Holds a pack URI for the state icon, or null when the state is Unchanged; it is reset on
        /// every notification.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Order = 1)]
        public string ObjectStateImage
        {
            get { return objectStateImage; }
            set
            {
                if (objectStateImage == value)
                    return;

                this.objectStateImage = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Id")]
        [ReadOnly(true)]
        public int Id
        {
            get { return id; }
            set
            {
                if (id == value)
                    return;

                this.id = value;
                NotifyPropertyChanged();
            }
        }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public int WlOperatorId
        {
            get { return wlOperatorId; }
            set
            {
                if (wlOperatorId == value)
                    return;

                this.wlOperatorId = value;
                NotifyPropertyChanged();
            }
        }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public int CompanyId
        {
            get { return companyId; }
            set
            {
                if (companyId == value)
                    return;

                this.companyId = value;
                NotifyPropertyChanged();
            }
        }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public int? InvoiceCompanyId
        {
            get { return invoiceCompanyId; }
            set
            {
                if (invoiceCompanyId == value)
                    return;

                this.invoiceCompanyId = value;
                NotifyPropertyChanged();
            }
        }


        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public int ProductId
        {
            get { return productId; }
            set
            {
                if (productId == value)
                    return;

                this.productId = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// CompanyName is on the exclusion list in NotifyPropertyChanged, so changing it notifies
        /// and refreshes the image without marking the row Modified, while changing CompanyId does
        /// mark it.
        /// </summary>
        [DisplayName("Company")]
        [ReadOnly(false)]
        [System.ComponentModel.DataAnnotations.Display(Order = 2)]
        public string CompanyName
        {
            get { return companyName; }
            set
            {
                if (companyName != value)
                {
                    companyName = value;
                    NotifyPropertyChanged();
                }
            }
        }

        [DisplayName("Invoice Company")]
        [ReadOnly(false)]
        [System.ComponentModel.DataAnnotations.Display(Order = 3)]
        public string InvoiceCompanyName
        {
            get { return invoiceCompanyName; }
            set
            {
                if (invoiceCompanyName != value)
                {
                    invoiceCompanyName = value;
                    NotifyPropertyChanged();
                }
            }
        }

        [DisplayName("Product")]
        [ReadOnly(false)]
        [System.ComponentModel.DataAnnotations.Display(Order = 4)]
        public string ProductName
        {
            get { return productName; }
            set
            {
                if (productName == value)
                    return;

                this.productName = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Phone Number")]
        [ReadOnly(false)]
        [System.ComponentModel.DataAnnotations.Display(Order = 5)]
        public string Msisdn
        {
            get { return msisdn; }
            set
            {
                if (msisdn == value)
                    return;

                this.msisdn = value;
                NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// ExternalCompanyId is editable but carries no Display Order, so its position is left to
        /// whatever generates the columns.
        /// </summary>
        [DisplayName("External Company Id")]
        [ReadOnly(false)]
        public string ExternalCompanyId
        {
            get { return externalCompanyId; }
            set
            {
                if (externalCompanyId == value)
                    return;

                this.externalCompanyId = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Start Date")]
        [ReadOnly(false)]
        [System.ComponentModel.DataAnnotations.Display(Order = 6)]
        public DateTime Activated
        {
            get { return activated; }
            set
            {
                if (activated == value)
                    return;

                this.activated = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Invoice Text")]
        [ReadOnly(false)]
        [System.ComponentModel.DataAnnotations.Display(Order = 7)]
        public string InvoiceText
        {
            get { return invoiceText; }
            set
            {
                if (invoiceText == value)
                    return;

                this.invoiceText = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// ReadOnly(true) only affects generated editors; code still sets CostPrice, for example
        /// through CalculateCostPrice.
        /// </summary>
        [DisplayName("Cost Price")]
        [ReadOnly(true)]
        [System.ComponentModel.DataAnnotations.Display(Order = 8)]
        public decimal? CostPrice
        {
            get { return costPrice; }
            set
            {
                if (costPrice == value)
                    return;

                this.costPrice = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Cost Price %")]
        [ReadOnly(true)]
        [System.ComponentModel.DataAnnotations.Display(Order = 9)]
        public decimal? CostPricePercent
        {
            get { return costPricePercent; }
            set
            {
                if (costPricePercent == value)
                    return;

                this.costPricePercent = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Monthly Fee")]
        [ReadOnly(true)]
        [System.ComponentModel.DataAnnotations.Display(Order = 10)]
        public decimal? MonthlyFee
        {
            get { return monthlyFee; }
            set
            {
                if (monthlyFee == value)
                    return;

                this.monthlyFee = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Closed")]
        [ReadOnly(false)]
        [System.ComponentModel.DataAnnotations.Display(Order = 11)]
        public DateTime? Closed
        {
            get { return closed; }
            set
            {
                if (closed == value)
                    return;

                this.closed = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Binding End Date")]
        [ReadOnly(false)]
        [System.ComponentModel.DataAnnotations.Display(Order = 12)]
        public DateTime? BindingEndDate
        {
            get { return bindingEndDate; }
            set
            {
                if (bindingEndDate == value)
                    return;

                this.bindingEndDate = value;
                NotifyPropertyChanged();
            }
        }


        [DisplayName("Created")]
        [ReadOnly(true)]
        public DateTime Created
        {
            get { return created; }
            set
            {
                if (created == value)
                    return;

                this.created = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Created User")]
        [ReadOnly(true)]
        public string CreatedUser
        {
            get { return createdUser; }
            set
            {
                if (createdUser == value)
                    return;

                this.createdUser = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Last Edit")]
        [ReadOnly(true)]
        public DateTime? LastEdit
        {
            get { return lastEdit; }
            set
            {
                if (lastEdit == value)
                    return;

                this.lastEdit = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Last Edit User")]
        [ReadOnly(true)]
        public string LastEditUser
        {
            get { return lastEditUser; }
            set
            {
                if (lastEditUser == value)
                    return;

                this.lastEditUser = value;
                NotifyPropertyChanged();
            }
        }

        public void CalculateCostPrice()
        {
            // If either input is null, CostPrice keeps whatever value it already has.
            if (MonthlyFee == null || CostPricePercent == null) return;

            // A zero fee short-circuits to a cost price of 0, whatever the percentage.
            if (MonthlyFee == 0)
            {
                CostPrice = 0;
                return;
            }
            else if (CostPricePercent == 0)
            {
                CostPrice = MonthlyFee;
            }

            // The percentage is held as a whole number, so 40 becomes 0.40 here.
            decimal percent = (decimal)CostPricePercent / (decimal)100;

            // Example: MonthlyFee 199 and CostPricePercent 40 give 0.40 * 199 = 79.60. Math.Round
            // on a decimal to two places rounds midpoints to even, so 0.125 becomes 0.12 and 0.135
            // becomes 0.14.
            CostPrice = Math.Round(percent * (decimal)MonthlyFee, 2);
        }

        public void CalculateCostPricePercentage()
        {
            // Needs both the fee and the cost price; otherwise CostPricePercent keeps its current
            // value.
            if (MonthlyFee == null || CostPrice == null) return;

            // Dividing a decimal by zero throws DivideByZeroException, so a zero fee maps to 0
            // percent before the division is reached.
            if (MonthlyFee == 0)
            {
                CostPricePercent = 0;
                return;
            }

            // Inverse of CalculateCostPrice: CostPrice 79.60 on MonthlyFee 199 gives 79.60 / 199 *
            // 100 = 40.00. Rounding in both directions can shift the result: 33.33 percent of 10
            // gives 3.33, which maps back to 33.30.
            CostPricePercent = Math.Round((decimal)CostPrice / (decimal)MonthlyFee * 100, 2);
        }

        /// <summary>
        /// Notifies subscribers of the property change.
        /// </summary>
        /// <param name="propertyName">Name of the property used to notify listeners.  This
        /// value is optional and can be provided automatically when invoked from compilers that
        /// support <see cref="CallerMemberNameAttribute"/>.</param>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Subscribers are told first, so a handler that reads ObjectState during this event
            // still sees the state from before any promotion.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            // The list is rebuilt on every call and matched against the caller's property name.
            // Without "ObjectState" here, setting ObjectState back to Unchanged would immediately
            // be promoted to Modified again. Without "ObjectStateImage", clearing the image in the
            // Unchanged state would do the same.
            List<string> dontChangeObjectState = new List<string>()
            {
                   "ObjectState",
                   "IsExpanded",
                    "ObjectStateImage",
                   "CompanyName",
                   "InvoiceCompanyName"
            };

            // Only a record in state Unchanged is promoted, so a state of Added or Deleted is never
            // overwritten by a later edit.
            if (!dontChangeObjectState.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
            {
                // This assignment re-enters with "ObjectState", which raises that event and sets
                // the image to Modified.png. Setting the image re-enters once more with
                // "ObjectStateImage". The recursion stops there because assigning the same path
                // again fails the setter's equality check.
                this.ObjectState = ObjectState.Modified;
            }


            // Base pack URI for the icons in the application's resources; the state name plus .png
            // is appended to choose the file.
            string imgPackUrl = "pack://application:,,,/Reseller;component/Layout/Images/";

            switch (ObjectState)
            {
                case ObjectState.Modified:
                    ObjectStateImage = imgPackUrl + "Modified.png";
                    break;
                case ObjectState.Added:
                    ObjectStateImage = imgPackUrl + "Added.png";
                    break;
                case ObjectState.Deleted:
                    ObjectStateImage = imgPackUrl + "Deleted.png";
                    break;
                // Unchanged, and any state not listed above, clears the image, so resetting
                // ObjectState to Unchanged also removes the icon.
                default:
                    ObjectStateImage = null;
                    break;
            }
        }

        /// <summary>
        /// Raised when a property on this object has a new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

    }
}
