/*
 * Defines four bindable row models for WPF grids: offer type settings, order lines, placeholders
 * and signer texts. Every property setter stores a new value only when it differs from the old
 * one, then calls NotifyPropertyChanged, which raises PropertyChanged with the caller's property
 * name. OfferTypeConfig, Placeholder and SignerText also track an edit state. Any notified change,
 * except those for ObjectState, ObjectStateImage or "IsExpanded", moves an Unchanged object to
 * Modified, and that raises notifications for ObjectState and ObjectStateImage as well. OrderLine
 * only notifies and keeps no state. The attributes on each property set its grid column order,
 * header text, width unit, editability and whether the column is generated automatically.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Documents;
using Telerik.Windows.Controls;
using OfferSystem.Contracts.Enums;
using WpfControls.Attributes;
using WpfControls.Layout;

namespace OfferSystem.Presentations
{
    /// <summary>
    /// Row model for one offer type's settings: name, size, default price visibility and audit
    /// fields. It records its own edit state through ObjectState.
    /// </summary>
    public class OfferTypeConfig : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as Unchanged, so a new instance shows no status icon until a tracked property
        /// changes or the caller sets Added or Deleted.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;

        #region BaseProperies
        /// <summary>
        /// Hidden from generated columns; grids show the edit state only through the
        /// ObjectStateImage icon column.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get { return objectState; }
            set
            {
                // Returning on an equal value keeps the state from re-raising events, and stops
                // the Modified promotion in NotifyPropertyChanged from recursing endlessly.
                if (objectState == value)
                    return;

                objectState = value;

                // ObjectStateImage has no setter and no field of its own. It is computed from
                // ObjectState, so the setter must announce it by name, or bound icons would keep
                // showing the old image.
                NotifyPropertyChanged();
                NotifyPropertyChanged(nameof(ObjectStateImage));
            }
        }

        /// <summary>
        /// Computed icon source shown as the first generated column. It returns a pack URI into the
        /// WpfControls assembly's Images folder, or null when there is nothing to show.
        /// </summary>
        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                // Pack URI prefix that points at a resource inside the referenced WpfControls
                // assembly, not at a file on disk.
                const string path = @"pack://application:,,,/WpfControls;component/Images/";
                switch (ObjectState)
                {
                    case ObjectState.Unchanged:
                        return null;
                    case ObjectState.Modified:
                        return path + @"Modified.png";
                    case ObjectState.Added:
                        return path + @"Added.png";
                    case ObjectState.Deleted:
                        return path + @"Deleted.png";
                    // Unchanged and any enum value outside the four listed cases both give null,
                    // which leaves the icon cell empty.
                    default:
                        return null;
                }
            }
        }
        #endregion BaseProperies


        /// <summary>
        /// Backing field for WLOperatorId. The property is hidden from generated columns but still
        /// carries the header "Id" and a read-only flag.
        /// </summary>
        private int wlOperatorId;
        [Display(AutoGenerateField = false)]
        [DisplayName("Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int WLOperatorId
        {
            get { return wlOperatorId; }
            set
            {
                // Like every setter here, an equal value returns early. Assigning the same number
                // again raises no event and does not mark the row Modified.
                if (wlOperatorId == value) return;
                wlOperatorId = value;

                NotifyPropertyChanged();
            }
        }

        private int offerTypeId;
        [DisplayName("Offer Type Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int OfferTypeId
        {
            get { return offerTypeId; }
            set
            {
                if (offerTypeId == value) return;
                offerTypeId = value;

                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Editable name column. The string comparison is by value, so assigning an equal string
        /// with a different reference is ignored.
        /// </summary>
        private string offerTypeName;
        [Display(Order = 2)]
        [DisplayName("Offer Type")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public string OfferTypeName
        {
            get { return offerTypeName; }
            set
            {
                if (offerTypeName == value) return;
                offerTypeName = value;

                NotifyPropertyChanged();
            }
        }

        private int width;
        [Display(Order = 3)]
        [DisplayName("Width")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public int Width
        {
            get { return width; }
            set
            {
                if (width == value) return;
                width = value;

                NotifyPropertyChanged();
            }
        }

        private int height;
        [Display(Order = 4)]
        [DisplayName("Height")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public int Height
        {
            get { return height; }
            set
            {
                if (height == value) return;
                height = value;

                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Editable checkbox column. Toggling it on an Unchanged row raises ShowPrice, then
        /// ObjectState, then ObjectStateImage, in that order.
        /// </summary>
        private bool showPrice;
        [Display(Order = 5)]
        [DisplayName("Show Price by default")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public bool ShowPrice
        {
            get { return showPrice; }
            set
            {
                if (showPrice == value) return;
                showPrice = value;

                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The audit fields are read-only in the grid, but their setters still go through
        /// NotifyPropertyChanged. Filling them in code on an Unchanged row therefore marks it
        /// Modified.
        /// </summary>
        private DateTime created;
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("Created")]
        [ReadOnly(true)]
        public DateTime Created
        {
            get { return created; }
            set
            {
                if (created == value) return;
                created = value;

                NotifyPropertyChanged();
            }
        }

        private string createdUser;
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("CreatedUser")]
        [ReadOnly(true)]
        public string CreatedUser
        {
            get { return createdUser; }
            set
            {
                if (createdUser == value) return;
                createdUser = value;

                NotifyPropertyChanged();
            }
        }

        private DateTime lastEdit;
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("LastEdit")]
        [ReadOnly(true)]
        public DateTime LastEdit
        {
            get { return lastEdit; }
            set
            {
                if (lastEdit == value) return;
                lastEdit = value;

                NotifyPropertyChanged();
            }
        }

        private string lastEditUser;
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("LastEditUser")]
        [ReadOnly(true)]
        public string LastEditUser
        {
            get { return lastEditUser; }
            set
            {
                if (lastEditUser == value) return;
                lastEditUser = value;

                NotifyPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged first and then applies state tracking, so listeners see the
        /// property change before the resulting ObjectState change. CallerMemberName supplies the
        /// setter's property name when no argument is given.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            //Notify 
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // These names describe the edit state itself, or a property this class does not
            // declare. Leaving them out of the Modified promotion stops a state change from
            // counting as a data edit.
            var ignoreList = new List<string>()
            {
                nameof(ObjectState),
                "IsExpanded",
                nameof(ObjectStateImage)
            };

            //Change ObjectState
            if (!ignoreList.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
            {
                // Example: a row in Unchanged gets Width set from 0 to 120. Width is notified,
                // "Width" is not ignored, so ObjectState becomes Modified. That notifies
                // ObjectState (ignored) and then ObjectStateImage (ignored), and the icon becomes
                // Modified.png. A row already in Added or Deleted stays as it is.
                ObjectState = ObjectState.Modified;
            }
        }
    }

    /// <summary>
    /// Row model for one order line with pricing and discount columns. It has no ObjectState, so
    /// edits raise PropertyChanged but are never tracked as changes.
    /// </summary>
    public class OrderLine : INotifyPropertyChanged
    {
        [Display(AutoGenerateField = false)]
        [DisplayName("Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int Id
        {
            get { return id; }
            set
            {
                if (id == value) return;
                id = value;

                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Here each backing field sits after its property. The field just above a property belongs
        /// to the property before it.
        /// </summary>
        private int id;
        [Display(Order = 1)]
        [DisplayName("Show Product")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public bool IsShown
        {
            get { return isShown; }
            set
            {
                if (isShown == value) return;
                isShown = value;

                NotifyPropertyChanged();
            }
        }

        private bool isShown;
        /// <summary>
        /// Read-only product column sized to its cell contents, while most other columns in this
        /// class size to their headers.
        /// </summary>
        [Display(Order = 2)]
        [DisplayName("Product")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToCells)]
        [ReadOnly(true)]
        public string Product
        {
            get { return product; }
            set
            {
                if (product == value) return;
                product = value;

                NotifyPropertyChanged();
            }
        }

        private string product;
        [Display(Order = 3)]
        [DisplayName("Description")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(false)]
        public string Description
        {
            get { return description; }
            set
            {
                if (description == value) return;
                description = value;

                NotifyPropertyChanged();
            }
        }

        private string description;
        [Display(Order = 3)]
        [DisplayName("Quantity")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public decimal Quantity
        {
            get { return quantity; }
            set
            {
                if (quantity == value) return;
                quantity = value;

                NotifyPropertyChanged();
            }
        }

        private decimal quantity;
        [Display(Order = 4)]
        [DisplayName("Price")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public decimal Price
        {
            get { return price; }
            set
            {
                if(price == value) return;
                price = value;

                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Nullable discount. The equality guard treats two nulls as equal and null versus any
        /// number as different, so clearing a value raises a notification.
        /// </summary>
        private decimal price;
        [Display(Order = 5)]
        [DisplayName("Discount")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public decimal? Discount
        { 
            get { return discount; }
            set
            {
                if (discount == value) return;
                discount = value;

                NotifyPropertyChanged();
            }
        }

        private decimal? discount;
        [Display(Order = 6)]
        [DisplayName("% Discount")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public bool IsPercentageDiscount
        { 
            get { return isPercentageDiscount; }
            set
            {
                if (isPercentageDiscount == value) return;
                isPercentageDiscount = value;

                NotifyPropertyChanged();
            }
        }

        private bool isPercentageDiscount;
        [Display(Order = 7)]
        [DisplayName("Monthly Price")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public decimal MonthlyPrice
        {
            get { return monthlyPrice; }
            set
            {
                if (monthlyPrice == value) return;
                monthlyPrice = value;

                NotifyPropertyChanged();
            }
        }

        private decimal monthlyPrice;
        [Display(Order = 8)]
        [DisplayName("Monthly Discount")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public decimal? MonthlyDiscount
        {
            get { return monthlyDiscount; }
            set
            {
                if(monthlyDiscount == value) return;
                monthlyDiscount = value;

                NotifyPropertyChanged();
            }
        }

        private decimal? monthlyDiscount;
        [Display(Order = 9)]
        [DisplayName("Monethly % Discount")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public bool IsMonethlyPercentageDiscount
        {
            get { return isMonethlyPercentageDiscount; }
            set
            {
                if (isMonethlyPercentageDiscount == value) return;
                isMonethlyPercentageDiscount = value;

                NotifyPropertyChanged();
            }
        }

        private bool isMonethlyPercentageDiscount;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Only raises PropertyChanged. No Modified promotion happens here, so OrderLine carries no
        /// ignore list.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            //Notify 
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Row model for a named placeholder with a description and audit fields. It uses the same
    /// edit-state tracking as OfferTypeConfig.
    /// </summary>
    public class Placeholder : INotifyPropertyChanged
    {
        /// <summary>
        /// Same starting state as the other tracked models: no icon until a tracked change or an
        /// explicit state is assigned.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;

        #region BaseProperies
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get { return objectState; }
            set
            {
                if (objectState == value)
                    return;

                objectState = value;

                // ObjectState is notified before ObjectStateImage. The first call is ignored by
                // the promotion check, and the second refreshes the computed icon binding.
                NotifyPropertyChanged();
                NotifyPropertyChanged(nameof(ObjectStateImage));
            }
        }

        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                // Same resource prefix as in the other tracked models. All three point their
                // status icons at the same images.
                const string path = @"pack://application:,,,/WpfControls;component/Images/";
                switch (ObjectState)
                {
                    case ObjectState.Unchanged:
                        return null;
                    case ObjectState.Modified:
                        return path + @"Modified.png";
                    case ObjectState.Added:
                        return path + @"Added.png";
                    case ObjectState.Deleted:
                        return path + @"Deleted.png";
                    default:
                        return null;
                }
            }
        }
        #endregion BaseProperies


        /// <summary>
        /// Unlike WLOperatorId in OfferTypeConfig, this Id is a visible, read-only column placed
        /// right after the status icon.
        /// </summary>
        private int id;
        [Display(Order = 2)]
        [DisplayName("Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int Id
        {
            get { return id; }
            set
            {
                if (id == value) return;
                id = value;

                NotifyPropertyChanged();
            }
        }

        private string name;
        [Display(Order = 3)]
        [DisplayName("Name")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public string Name
        {
            get { return name; }
            set
            {
                if (name == value) return;
                name = value;

                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Editable description column sized to its header. Editing it on an Unchanged row marks
        /// the placeholder Modified.
        /// </summary>
        private string description;
        [Display(Order = 4)]
        [DisplayName("Description")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(false)]
        public string Description
        {
            get { return description; }
            set
            {
                if (description == value) return;
                description = value;

                NotifyPropertyChanged();
            }
        }

        private DateTime created;
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("Created")]
        [ReadOnly(true)]
        public DateTime Created
        {
            get { return created; }
            set
            {
                if (created == value) return;
                created = value;

                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Read-only audit column. Assigning a different user name in code still counts as a
        /// tracked edit.
        /// </summary>
        private string createdUser;
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("CreatedUser")]
        [ReadOnly(true)]
        public string CreatedUser
        {
            get { return createdUser; }
            set
            {
                if (createdUser == value) return;
                createdUser = value;

                NotifyPropertyChanged();
            }
        }

        private DateTime lastEdit;
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("LastEdit")]
        [ReadOnly(true)]
        public DateTime LastEdit
        {
            get { return lastEdit; }
            set
            {
                if (lastEdit == value) return;
                lastEdit = value;

                NotifyPropertyChanged();
            }
        }

        private string lastEditUser;
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("LastEditUser")]
        [ReadOnly(true)]
        public string LastEditUser
        {
            get { return lastEditUser; }
            set
            {
                if (lastEditUser == value) return;
                lastEditUser = value;

                NotifyPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Same flow as in OfferTypeConfig: notify first, then promote Unchanged to Modified unless
        /// the name is in the ignore list.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            //Notify 
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // A new list is built on every call. It holds the two state-related names and
            // "IsExpanded", so a view that notifies expansion by that name does not mark the row
            // edited.
            var ignoreList = new List<string>()
            {
                nameof(ObjectState),
                "IsExpanded",
                nameof(ObjectStateImage)
            };

            //Change ObjectState
            if (!ignoreList.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
            {
                // Assigning through the property, not the field, makes sure the ObjectState and
                // ObjectStateImage notifications are raised.
                ObjectState = ObjectState.Modified;
            }
        }
    }


    /// <summary>
    /// Row model for a signer text entry: signer type, text and an optional tombstone date. It
    /// tracks edits through ObjectState in the same way as Placeholder.
    /// </summary>
    public class SignerText : INotifyPropertyChanged
    {
        /// <summary>
        /// Initial edit state. The caller sets Added or Deleted explicitly, since
        /// NotifyPropertyChanged only ever moves Unchanged to Modified.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;

        #region BaseProperies
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get { return objectState; }
            set
            {
                if (objectState == value)
                    return;

                objectState = value;

                NotifyPropertyChanged();
                NotifyPropertyChanged(nameof(ObjectStateImage));
            }
        }

        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                const string path = @"pack://application:,,,/WpfControls;component/Images/";
                switch (ObjectState)
                {
                    case ObjectState.Unchanged:
                        return null;
                    case ObjectState.Modified:
                        return path + @"Modified.png";
                    case ObjectState.Added:
                        return path + @"Added.png";
                    case ObjectState.Deleted:
                        return path + @"Deleted.png";
                    default:
                        return null;
                }
            }
        }
        #endregion BaseProperies


        /// <summary>
        /// Visible read-only Id column, second after the status icon.
        /// </summary>
        private int id;
        [Display(Order = 2)]
        [DisplayName("Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int Id
        {
            get { return id; }
            set
            {
                if (id == value) return;
                id = value;

                NotifyPropertyChanged();
            }
        }


        /// <summary>
        /// Hidden from generated columns and given no DisplayName. Setting it still raises a
        /// notification and marks an Unchanged row Modified.
        /// </summary>
        private int wlOperatorId;
        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int WLOperatorId
        {
            get { return wlOperatorId; }
            set
            {
                if (wlOperatorId == value) return;
                wlOperatorId = value;

                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Editable column of the SignerType enum. The guard compares enum values, so re-selecting
        /// the current type changes nothing.
        /// </summary>
        private SignerType signerType;
        [Display(Order = 3)]
        [DisplayName("Signer Type")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public SignerType SignerType
        {
            get { return signerType; }
            set
            {
                if (signerType == value) return;
                signerType = value;

                NotifyPropertyChanged();
            }
        }

        private string text;
        [Display(Order = 4)]
        [DisplayName("Text")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public string Text
        {
            get { return text; }
            set
            {
                if (text == value) return;
                text = value;

                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Optional date that can be edited in the grid. The nullable guard treats null-to-null as
        /// no change, while setting or clearing a date is a tracked edit.
        /// </summary>
        private DateTime? tombStone;
        [Display(Order = 5)]
        [DisplayName("Tomb Stone")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public DateTime? TombStone
        {
            get { return tombStone; }
            set
            {
                if (tombStone == value) return;
                tombStone = value;

                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Read-only audit columns follow. None of them sets a Display order, so their placement is
        /// left to the grid.
        /// </summary>
        private DateTime created;
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("Created")]
        [ReadOnly(true)]
        public DateTime Created
        {
            get { return created; }
            set
            {
                if (created == value) return;
                created = value;

                NotifyPropertyChanged();
            }
        }

        private string createdUser;
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("CreatedUser")]
        [ReadOnly(true)]
        public string CreatedUser
        {
            get { return createdUser; }
            set
            {
                if (createdUser == value) return;
                createdUser = value;

                NotifyPropertyChanged();
            }
        }

        private DateTime lastEdit;
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("LastEdit")]
        [ReadOnly(true)]
        public DateTime LastEdit
        {
            get { return lastEdit; }
            set
            {
                if (lastEdit == value) return;
                lastEdit = value;

                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Last of the audit fields. Like the others, assigning a different value marks an
        /// Unchanged entry Modified.
        /// </summary>
        private string lastEditUser;
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("LastEditUser")]
        [ReadOnly(true)]
        public string LastEditUser
        {
            get { return lastEditUser; }
            set
            {
                if (lastEditUser == value) return;
                lastEditUser = value;

                NotifyPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Shared notify-and-track method for SignerText. It is public, so outside code can raise a
        /// notification by name, and any name not in the ignore list also marks the row Modified.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            //Notify 
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // Ignore list matching the other tracked models. A name missing here would make state
            // or icon updates count as edits.
            var ignoreList = new List<string>()
            {
                nameof(ObjectState),
                "IsExpanded",
                nameof(ObjectStateImage)
            };

            //Change ObjectState
            if (!ignoreList.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
            {
                // Reached only from Unchanged. Later edits leave a Modified, Added or Deleted
                // state as it is, so the first tracked change decides the icon.
                ObjectState = ObjectState.Modified;
            }
        }
    }
}
