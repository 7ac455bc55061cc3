/*
 * Holds one product line of an offer as a grid row and tracks whether the user has changed it.
 * Each setter compares the new value with its backing field, stores it only when it differs, and
 * passes its own name to NotifyPropertyChanged. That method raises PropertyChanged and then moves
 * ObjectState from Unchanged to Modified. The ObjectState setter in turn notifies both ObjectState
 * and the derived ObjectStateImage, so the icon column refreshes even though that property has no
 * setter. The attributes decide which columns a generated grid shows, in what order, and which
 * ones it lets the user edit.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace OfferSystem.Presentations {
    /// <summary>
    /// Grid-bound offer product line. Every property setter raises PropertyChanged and, through
    /// NotifyPropertyChanged, moves the record from Unchanged to Modified, so the edit icon
    /// follows user edits.
    /// </summary>
    public class OfferProductLine : INotifyPropertyChanged
    {
        /// <summary>
        /// Hidden from generated columns, so the grid shows the state only through
        /// ObjectStateImage. A new instance starts Unchanged because of the field initializer.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public WpfControls.Layout.ObjectState ObjectState
        {
            get
            {
                return objectState;
            }
            set
            {
                // This early return matters: an equal value raises nothing. A changed value
                // notifies under its own name and its icon's, which NotifyPropertyChanged ignores, so
                // setting the state never re-enters this setter.
                if (objectState == value)
                    return;
                objectState = value;
                NotifyPropertyChanged(nameof(ObjectState));
                NotifyPropertyChanged(nameof(ObjectStateImage));
            }
        }
        WpfControls.Layout.ObjectState objectState = WpfControls.Layout.ObjectState.Unchanged;

        /// <summary>
        /// Icon path for the row state. Unchanged, and any state not listed, returns null so no
        /// icon is shown.
        /// </summary>
        [Display(Order = 1)]
        public string ObjectStateImage
        {
            // Computed from ObjectState on every read and stored nowhere. It reaches the grid only
            // because the ObjectState setter raises this name as well.
            get
            {
                // Each icon path is this WPF pack URI prefix, which points into the WpfControls
                // assembly's Images folder, followed by a file name. For example, Added yields the
                // prefix followed by Added.png.
                string s = "pack://application:,,,/WpfControls;component/Images/";
                switch (ObjectState)
                {
                    case WpfControls.Layout.ObjectState.Modified:
                        return s + "Modified.png";
                    case WpfControls.Layout.ObjectState.Added:
                        return s + "Added.png";
                    case WpfControls.Layout.ObjectState.Deleted:
                        return s + "Deleted.png";
                }
                return null;
            }
        }

        /// <summary>
        /// Order 2 places Id right after the state icon. ReadOnly(true) keeps the grid from editing
        /// it, but an assignment from code still notifies like any other setter.
        /// </summary>
        [Display(Order = 2)]
        [DisplayName("Id")]
        [WpfControls.Attributes.DisplayViewLength()]
        [ReadOnly(true)]
        public int Id
        {
            get
            {
                return id;
            }

            set
            {
                // Equal values return silently: assigning 7 when Id is already 7 raises no event
                // and leaves ObjectState as it is. Every setter in the class follows this pattern.
                if (id != value)
                {
                    id = value;
                    NotifyPropertyChanged(nameof(Id));
                }
            }
        }
        int id;

        /// <summary>
        /// OfferId and OrderLineId are hidden and read-only, so they change only from code and
        /// never appear as columns. Setting either one still promotes an Unchanged line to
        /// Modified.
        /// </summary>
        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int OfferId
        {
            get
            {
                return offerId;
            }

            set
            {
                if (offerId != value)
                {
                    offerId = value;
                    NotifyPropertyChanged(nameof(OfferId));
                }
            }
        }
        int offerId;

        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int OrderLineId
        {
            get
            {
                return orderLineId;
            }

            set
            {
                if (orderLineId != value)
                {
                    orderLineId = value;
                    NotifyPropertyChanged(nameof(OrderLineId));
                }
            }
        }
        int orderLineId;

        /// <summary>
        /// Position has no ReadOnly attribute, so the grid can edit it, and a user edit runs
        /// through this setter and marks an Unchanged line Modified.
        /// </summary>
        [Display(Order = 3)]
        [DisplayName("Position")]
        [WpfControls.Attributes.DisplayViewLength()]
        public int Position
        {
            get
            {
                return position;
            }

            set
            {
                if (position != value)
                {
                    position = value;
                    NotifyPropertyChanged(nameof(Position));
                }
            }
        }
        int position;

        [Display(Order = 4)]
        [DisplayName("Text")]
        [WpfControls.Attributes.DisplayViewLength()]
        public string Text
        {
            get
            {
                return text;
            }

            set
            {
                // String != compares by value, so assigning an equal but distinct string raises
                // nothing. Going from null to an empty string does count as a change and notifies.
                if (text != value)
                {
                    text = value;
                    NotifyPropertyChanged(nameof(Text));
                }
            }
        }
        string text;

        /// <summary>
        /// Hidden and read-only, so only code sets ProductDescrtiption. Such a setting still
        /// notifies and promotes an Unchanged line.
        /// </summary>
        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public string ProductDescrtiption
        {
            get
            {
                return productDescrtiption;
            }

            set
            {
                if (productDescrtiption != value)
                {
                    productDescrtiption = value;
                    NotifyPropertyChanged(nameof(ProductDescrtiption));
                }
            }
        }
        string productDescrtiption;

        [Display(Order = 5)]
        [DisplayName("Quantity")]
        [WpfControls.Attributes.DisplayViewLength()]
        public int Quantity
        {
            get
            {
                return quantity;
            }

            set
            {
                // Trace: on an Unchanged line with Quantity 3, setting 4 stores 4 and raises
                // Quantity. NotifyPropertyChanged then sets ObjectState to Modified, which raises
                // ObjectState and ObjectStateImage, for three events in all. Setting 4 again
                // raises none.
                if (quantity != value)
                {
                    quantity = value;
                    NotifyPropertyChanged(nameof(Quantity));
                }
            }
        }
        int quantity;

        [Display(Order = 6)]
        [DisplayName("Price")]
        [WpfControls.Attributes.DisplayViewLength()]
        public decimal Price
        {
            get
            {
                return price;
            }

            set
            {
                if (price != value)
                {
                    price = value;
                    NotifyPropertyChanged(nameof(Price));
                }
            }
        }
        decimal price;

        /// <summary>
        /// Discount is nullable and uses the lifted !=, so null and 0 count as different. Clearing
        /// a 0 discount to null therefore notifies and marks the line. The IsPercentageDiscount
        /// flag is kept as its own column next to it.
        /// </summary>
        [Display(Order = 7)]
        [DisplayName("Discount")]
        [WpfControls.Attributes.DisplayViewLength()]
        public decimal? Discount
        {
            get
            {
                return discount;
            }

            set
            {
                if (discount != value)
                {
                    discount = value;
                    NotifyPropertyChanged(nameof(Discount));
                }
            }
        }
        decimal? discount;

        [Display(Order = 8)]
        [DisplayName("% Discount")]
        [WpfControls.Attributes.DisplayViewLength()]
        public bool IsPercentageDiscount
        {
            get
            {
                return isPercentageDiscount;
            }

            set
            {
                if (isPercentageDiscount != value)
                {
                    isPercentageDiscount = value;
                    NotifyPropertyChanged(nameof(IsPercentageDiscount));
                }
            }
        }
        bool isPercentageDiscount;

        /// <summary>
        /// Total is stored exactly as assigned. No setter in this class recomputes it when
        /// Quantity, Price or Discount change, so it changes only when code or the grid sets it.
        /// </summary>
        [Display(Order = 9)]
        [DisplayName("Total")]
        [WpfControls.Attributes.DisplayViewLength()]
        public decimal Total
        {
            get
            {
                return total;
            }

            set
            {
                if (total != value)
                {
                    total = value;
                    NotifyPropertyChanged(nameof(Total));
                }
            }
        }
        decimal total;

        /// <summary>
        /// The monthly columns, Orders 10 to 13, repeat the price, discount, flag and total
        /// pattern. Like Total, MonthlyTotal holds only the last value assigned.
        /// </summary>
        [Display(Order = 10)]
        [DisplayName("Monthly Price")]
        [WpfControls.Attributes.DisplayViewLength()]
        public decimal MonthlyPrice
        {
            get
            {
                return monthlyPrice;
            }

            set
            {
                if (monthlyPrice != value)
                {
                    monthlyPrice = value;
                    NotifyPropertyChanged(nameof(MonthlyPrice));
                }
            }
        }
        decimal monthlyPrice;

        /// <summary>
        /// Unlike Discount, MonthlyDiscount carries ReadOnly(true), so the grid won't edit it.
        /// Assignments from code still notify and mark the line.
        /// </summary>
        [Display(Order = 11)]
        [DisplayName("Monthly Discount")]
        [WpfControls.Attributes.DisplayViewLength()]
        [ReadOnly(true)]
        public decimal? MonthlyDiscount
        {
            get
            {
                return monthlyDiscount;
            }

            set
            {
                if (monthlyDiscount != value)
                {
                    monthlyDiscount = value;
                    NotifyPropertyChanged(nameof(MonthlyDiscount));
                }
            }
        }
        decimal? monthlyDiscount;

        [Display(Order = 12)]
        [DisplayName("Monethly % Discount")]
        [WpfControls.Attributes.DisplayViewLength()]
        public bool IsMonethlyPercentageDiscount
        {
            get
            {
                return isMonethlyPercentageDiscount;
            }

            set
            {
                if (isMonethlyPercentageDiscount != value)
                {
                    isMonethlyPercentageDiscount = value;
                    NotifyPropertyChanged(nameof(IsMonethlyPercentageDiscount));
                }
            }
        }
        bool isMonethlyPercentageDiscount;

        [Display(Order = 13)]
        [DisplayName("Monthly Total")]
        [WpfControls.Attributes.DisplayViewLength()]
        public decimal MonthlyTotal
        {
            get
            {
                return monthlyTotal;
            }

            set
            {
                if (monthlyTotal != value)
                {
                    monthlyTotal = value;
                    NotifyPropertyChanged(nameof(MonthlyTotal));
                }
            }
        }
        decimal monthlyTotal;

        /// <summary>
        /// The audit columns carry no Display Order, unlike the columns above. DateTime != compares
        /// ticks only, so a value that differs only in Kind raises nothing.
        /// </summary>
        [WpfControls.Attributes.DisplayViewLength()]
        [DisplayName("Created")]
        [ReadOnly(true)]
        public DateTime Created
        {
            get
            {
                return created;
            }

            set
            {
                if (created != value)
                {
                    created = value;
                    NotifyPropertyChanged(nameof(Created));
                }
            }
        }
        DateTime created;

        [WpfControls.Attributes.DisplayViewLength()]
        [DisplayName("CreatedUser")]
        [ReadOnly(true)]
        public string CreatedUser
        {
            get
            {
                return createdUser;
            }

            set
            {
                if (createdUser != value)
                {
                    createdUser = value;
                    NotifyPropertyChanged(nameof(CreatedUser));
                }
            }
        }
        string createdUser;

        [WpfControls.Attributes.DisplayViewLength()]
        [DisplayName("LastEdit")]
        [ReadOnly(true)]
        public DateTime LastEdit
        {
            get
            {
                return lastEdit;
            }

            set
            {
                if (lastEdit != value)
                {
                    lastEdit = value;
                    NotifyPropertyChanged(nameof(LastEdit));
                }
            }
        }
        DateTime lastEdit;

        [WpfControls.Attributes.DisplayViewLength()]
        [DisplayName("LastEditUser")]
        [ReadOnly(true)]
        public string LastEditUser
        {
            get
            {
                return lastEditUser;
            }

            set
            {
                if (lastEditUser != value)
                {
                    lastEditUser = value;
                    NotifyPropertyChanged(nameof(LastEditUser));
                }
            }
        }
        string lastEditUser;

        /// <summary>
        /// Raised for each real change and again for the state and icon names. With no subscriber,
        /// the ?. call skips the invocation.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every change raises PropertyChanged first, then flips Unchanged to Modified. Handlers
        /// therefore still see the old state, and a second notification for ObjectState follows.
        /// Added and Deleted are never overwritten here. Filling a fresh object (e.g. Id 0 to 5)
        /// also marks it Modified, so a loader must set ObjectState back to Unchanged afterwards.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            // The list is rebuilt on every call. The method is public, and a name outside this
            // list, including an empty string, still promotes an Unchanged line; a change reported
            // as IsExpanded never does.
            var ignores = new System.Collections.Generic.List<string> {
                nameof(ObjectState),
                nameof(WpfControls.Layout.IExpandData.IsExpanded),
                nameof(ObjectStateImage)
            };
            // Only Unchanged is promoted; a record already Added stays Added after further edits.
            if (!ignores.Contains(propertyName))
                if (ObjectState == WpfControls.Layout.ObjectState.Unchanged)
                    ObjectState = WpfControls.Layout.ObjectState.Modified;
        }
    }
}
