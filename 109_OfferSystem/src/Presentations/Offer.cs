/*
 * Describes one offer row: its company, order, status, type, attached file with thumbnail, price
 * flags and totals, and audit fields, as a bindable object for WPF grids. Each setter skips equal
 * values; otherwise it stores the value and calls NotifyPropertyChanged. That method raises
 * PropertyChanged and promotes ObjectState from Unchanged to Modified. ObjectState in turn drives
 * ObjectStateImage, so a bound grid can show an icon for the row state. Display Order numbers 1 to
 * 10 lay out the generated columns. AutoGenerateField = false keeps WLOperatorId, Thumbnail and
 * ObjectState itself out of them.
 */
using WpfControls.Layout;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Attributes;

namespace OfferSystem.Presentations
{
    public class Offer : INotifyPropertyChanged
    {
        #region private members

        /// <summary>
        /// Initial state. Filling a new instance through its setters turns this into Modified, so a
        /// loader has to reset it afterwards if the row should read as unchanged.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;
        private int id;
        private int wlOperatorId;
        private int companyId;
        private string companyName;
        private int orderId;
        private int offerStatusId;
        private string offerStatus;
        private int offerTypeId;
        private string offerType;
        private int fileId;
        private string fileName;
        private byte[] thumbnail;
        private bool showPrices;
        private decimal total;
        private decimal monthlyTotal;
        private bool isLocked;

        #endregion

        
        #region public properties

        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get => objectState;
            set
            {
                if (ObjectState == value) return;
                objectState = value;
                NotifyPropertyChanged(nameof(ObjectState));
                // Raised explicitly because ObjectStateImage is computed from objectState and has
                // no setter to notify for it.
                NotifyPropertyChanged(nameof(ObjectStateImage));
            }
        }

        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                var iconBaseUrl = "pack://application:,,,/WpfControls;component/Images/";
                // Unchanged falls through to the default and yields null. The three other states
                // return an image path under the WpfControls pack URI.
                switch (ObjectState)
                {
                    case ObjectState.Modified:
                        return iconBaseUrl + "Modified.png";
                    case ObjectState.Added:
                        return iconBaseUrl + "Added.png";
                    case ObjectState.Deleted:
                        return iconBaseUrl + "Deleted.png";
                    default:
                        return null;
                }
            }
        }

/// <summary>
/// Every generated column in this class is marked ReadOnly(true), so the grid offers no editing.
/// Setters called from code still notify and still mark the row Modified.
/// </summary>
[Display(Order = 2)]
[DisplayName("Id")]
[DisplayViewLength]
[ReadOnly(true)]
public int Id 
{ 
    get => id;
    set
    {
        // Same guard in all setters: an equal value returns early with no event and no state
        // change.
        if (id == value) return;
        id = value;
        NotifyPropertyChanged(nameof(Id));
    }
}

[Display(AutoGenerateField = false)]
[ReadOnly(true)]
public int WLOperatorId 
{ 
    get => wlOperatorId;
    set
    {
        if (wlOperatorId == value) return;
        wlOperatorId = value;
        NotifyPropertyChanged(nameof(WLOperatorId));
    }
}

/// <summary>
/// Kept separately from CompanyName. Setting one does not update the other. The same holds for
/// OfferStatusId and OfferStatus, OfferTypeId and OfferType, and FileId and FileName.
/// </summary>
[DisplayName("Company Id")]
[DisplayViewLength]
[ReadOnly(true)]
public int CompanyId 
{ 
    get => companyId;
    set
    {
        if (companyId == value) return;
        companyId = value;
        NotifyPropertyChanged(nameof(CompanyId));
    }
}

[Display(Order = 3)]
[DisplayName("Company")]
[DisplayViewLength]
[ReadOnly(true)]
public string CompanyName 
{ 
    get => companyName;
    set
    {
        if (companyName == value) return;
        companyName = value;
        NotifyPropertyChanged(nameof(CompanyName));
    }
}

[Display(Order = 4)]
[DisplayName("Order Id")]
[DisplayViewLength]
[ReadOnly(true)]
public int OrderId 
{ 
    get => orderId;
    set
    {
        if (orderId == value) return;
        orderId = value;
        NotifyPropertyChanged(nameof(OrderId));
    }
}

[DisplayName("Offer Status Id")]
[DisplayViewLength]
[ReadOnly(true)]
public int OfferStatusId 
{ 
    get => offerStatusId;
    set
    {
        if (offerStatusId == value) return;
        offerStatusId = value;
        NotifyPropertyChanged(nameof(OfferStatusId));
    }
}

[Display(Order = 5)]
[DisplayName("Offer Status")]
[DisplayViewLength]
[ReadOnly(true)]
public string OfferStatus 
{ 
    get => offerStatus;
    set
    {
        if (offerStatus == value) return;
        offerStatus = value;
        NotifyPropertyChanged(nameof(OfferStatus));
    }
}

[DisplayName("Offer Type Id")]
[DisplayViewLength]
[ReadOnly(true)]
public int OfferTypeId 
{ 
    get => offerTypeId;
    set
    {
        if (offerTypeId == value) return;
        offerTypeId = value;
        NotifyPropertyChanged(nameof(OfferTypeId));
    }
}

[Display(Order = 6)]
[DisplayName("Offer Type")]
[DisplayViewLength]
[ReadOnly(true)]
public string OfferType 
{ 
    get => offerType;
    set
    {
        if (offerType == value) return;
        offerType = value;
        NotifyPropertyChanged(nameof(OfferType));
    }
}

[DisplayName("File Id")]
[DisplayViewLength]
[ReadOnly(true)]
public int FileId 
{ 
    get => fileId;
    set
    {
        if (fileId == value) return;
        fileId = value;
        NotifyPropertyChanged(nameof(FileId));
    }
}

[DisplayName("File Name")]
[DisplayViewLength(UnitType=Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
[ReadOnly(true)]
public string FileName 
{ 
    get => fileName;
    set
    {
        if (fileName == value) return;
        fileName = value;
        NotifyPropertyChanged(nameof(FileName));
    }
}

[Display(AutoGenerateField = false)]
public byte[] Thumbnail 
{ 
    get => thumbnail;
    set
    {
        // Arrays compare by reference here. Writing into the current array's bytes raises nothing.
        // Assigning a new array with identical contents still notifies and marks the row Modified.
        if (thumbnail == value) return;
        thumbnail = value;
        NotifyPropertyChanged(nameof(Thumbnail));
    }
}

[Display(Order = 7)]
[DisplayName("Show Prices")]
[DisplayViewLength]
[ReadOnly(true)]
public bool ShowPrices 
{ 
    get => showPrices;
    set
    {
        if (showPrices == value) return;
        showPrices = value;
        NotifyPropertyChanged(nameof(ShowPrices));
    }
}

[Display(Order = 8)]
[DisplayName("Total")]
[DisplayDataFormat(Format="N2")]
[DisplayViewLength]
[ReadOnly(true)]
public decimal Total 
{ 
    get => total;
    set
    {
        // Decimal equality ignores scale, so assigning 100.00m when 100.0m is stored returns early
        // and keeps the old representation.
        if (total == value) return;
        total = value;
        NotifyPropertyChanged(nameof(Total));
    }
}

[Display(Order = 9)]
[DisplayName("Monthly Total")]
[DisplayDataFormat(Format="N2")]
[DisplayViewLength]
[ReadOnly(true)]
public decimal MonthlyTotal 
{ 
    get => monthlyTotal;
    set
    {
        if (monthlyTotal == value) return;
        monthlyTotal = value;
        NotifyPropertyChanged(nameof(MonthlyTotal));
    }
}

[Display(Order = 10)]
[DisplayName("Is Locked")]
[DisplayViewLength]
[ReadOnly(true)]
public bool IsLocked 
{ 
    get => isLocked;
    set
    {
        if (isLocked == value) return;
        isLocked = value;
        NotifyPropertyChanged(nameof(IsLocked));
    }
}

private System.DateTime created;
[DisplayViewLength]
[DisplayName("Created")]
[ReadOnly(true)]
public System.DateTime Created 
{ 
    get => created;
    set
    {
        if (created == value) return;
        created = value;
        NotifyPropertyChanged(nameof(Created));
    }
}

private string createdUser;
[DisplayViewLength]
[DisplayName("CreatedUser")]
[ReadOnly(true)]
public string CreatedUser 
{ 
    get => createdUser;
    set
    {
        if (createdUser == value) return;
        createdUser = value;
        NotifyPropertyChanged(nameof(CreatedUser));
    }
}

private System.DateTime lastEdit;
[DisplayViewLength]
[DisplayName("LastEdit")]
[ReadOnly(true)]
public System.DateTime LastEdit 
{ 
    get => lastEdit;
    set
    {
        if (lastEdit == value) return;
        lastEdit = value;
        NotifyPropertyChanged(nameof(LastEdit));
    }
}

private string lastEditUser;
[DisplayViewLength]
[DisplayName("LastEditUser")]
[ReadOnly(true)]
public string LastEditUser 
{ 
    get => lastEditUser;
    set
    {
        if (lastEditUser == value) return;
        lastEditUser = value;
        NotifyPropertyChanged(nameof(LastEditUser));
    }
}

        #endregion

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event, then promotes Unchanged to Modified for any name except ObjectState,
        /// ObjectStateImage and "IsExpanded". The exclusions keep the nested ObjectState assignment
        /// from re-entering the promotion.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            if (propertyName == nameof(ObjectState) || propertyName == "IsExpanded" || propertyName == nameof(ObjectStateImage) )
                return;
            if (ObjectState == ObjectState.Unchanged)
                ObjectState = ObjectState.Modified;
        }

        #endregion
    }
}
