/*
 * Holds one offer as a grid row that tracks its own edit state. Each setter raises PropertyChanged
 * only when its value differs. NotifyPropertyChanged then moves an Unchanged offer to Modified
 * unless the name is one of its listed exceptions. The ObjectState setter also announces
 * ObjectStateImage, whose getter maps the state to an icon path, so the icon column refreshes on
 * every state change. Code that fills an offer must set ObjectState last, because every earlier
 * assignment of a new value marks the offer Modified.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using WpfControls.Attributes;
using WpfControls.Controls;
using WpfControls.Layout;

namespace OfferSystem.Presentations
{
    /// <summary>
    /// Offer row with change tracking. Any notified property change moves an Unchanged offer
    /// to Modified, which drives the status icon column.
    /// </summary>
    public class OfferDetail : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as Unchanged, so a freshly constructed offer shows no status icon.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;
        /// <summary>
        /// Hidden from generated columns and shown only through ObjectStateImage. Because
        /// ObjectState is in the exception list of NotifyPropertyChanged, assigning it never
        /// triggers the automatic transition, so a reset to Unchanged holds.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get { return objectState; }
            set
            {
                if (objectState == value)
                    return;

                objectState = value;
                NotifyPropertyChanged("ObjectState");
                // ObjectStateImage has no field or setter, so this second notification is the only
                // thing that makes a bound image cell read it again after the state changes.
                NotifyPropertyChanged("ObjectStateImage");
            }
        }

        /// <summary>
        /// Order = 1 puts the state icon in the first column, ahead of Id.
        /// </summary>
        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                string baseUrl = "pack://application:,,,/WpfControls;component/Images/";

                // Added, for example, yields baseUrl followed by Added.png, so an icon appears
                // only if an image with that exact name exists in that folder.
                switch (this.ObjectState)
                {
                    case ObjectState.Modified:
                        return baseUrl + "Modified.png";
                    case ObjectState.Added:
                        return baseUrl + "Added.png";
                    case ObjectState.Deleted:
                        return baseUrl + "Deleted.png";
                    // Unchanged, and any other value, returns null so the cell stays empty.
                    default:
                        return null;
                }
            }
        }


        private int id;

        /// <summary>
        /// Orders 2 to 10 follow the icon column: Id, Company, Order Id, Offer Status, Offer Type,
        /// Show Prices, Total, Monthly Total, Is Locked.
        /// </summary>
        [Display(Order = 2)]
        [DisplayName("Id")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int Id
        {
            get { return id; }
            set
            {
                if (id == value)
                    return;

                id = value;
                NotifyPropertyChanged("Id");
            }
        }

        private int wlOperatorId;

        /// <summary>
        /// Hidden from generated columns along with SalesManId, but changing it still marks an
        /// Unchanged offer Modified.
        /// </summary>
        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int WLOperatorId
        {
            get { return wlOperatorId; }
            set
            {
                if (wlOperatorId == value)
                    return;

                wlOperatorId = value;
                NotifyPropertyChanged("WLOperatorId");
            }
        }

        private int salesManId;

        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int SalesManId
        {
            get { return salesManId; }
            set
            {
                if (salesManId == value)
                    return;

                salesManId = value;
                NotifyPropertyChanged("SalesManId");
            }
        }

        private int companyId;

        /// <summary>
        /// CompanyId has no Display(Order), and neither do OfferStatusId, OfferTypeId, FileId and
        /// FileName, so these sit outside the numbered column sequence.
        /// </summary>
        [DisplayName("Company Id")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int CompanyId
        {
            get { return companyId; }
            set
            {
                if (companyId == value)
                    return;

                companyId = value;
                NotifyPropertyChanged("CompanyId");
            }
        }

        private string companyName;

        [Display(Order = 3)]
        [DisplayName("Company")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public string CompanyName
        {
            get { return companyName; }
            set
            {
                if (companyName == value)
                    return;

                companyName = value;
                NotifyPropertyChanged("CompanyName");
            }
        }

        private int orderId;

        [Display(Order = 4)]
        [DisplayName("Order Id")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int OrderId
        {
            get { return orderId; }
            set
            {
                if (orderId == value)
                    return;

                orderId = value;
                NotifyPropertyChanged("OrderId");
            }
        }

        private int offerStatusId;

        [DisplayName("Offer Status Id")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int OfferStatusId
        {
            get { return offerStatusId; }
            set
            {
                if (offerStatusId == value)
                    return;

                offerStatusId = value;
                NotifyPropertyChanged("OfferStatusId");
            }
        }

        private string offerStatus;

        /// <summary>
        /// The status id and the status text are separate properties, and setting one does not
        /// update the other, so callers keep the two in step.
        /// </summary>
        [Display(Order = 5)]
        [DisplayName("Offer Status")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public string OfferStatus
        {
            get { return offerStatus; }
            set
            {
                if (offerStatus == value)
                    return;

                offerStatus = value;
                NotifyPropertyChanged("OfferStatus");
            }
        }

        private int offerTypeId;

        [DisplayName("Offer Type Id")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int OfferTypeId
        {
            get { return offerTypeId; }
            set
            {
                if (offerTypeId == value)
                    return;

                offerTypeId = value;
                NotifyPropertyChanged("OfferTypeId");
            }
        }

        private string offerType;

        [Display(Order = 6)]
        [DisplayName("Offer Type")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public string OfferType
        {
            get { return offerType; }
            set
            {
                if (offerType == value)
                    return;

                offerType = value;
                NotifyPropertyChanged("OfferType");
            }
        }

        private int fileId;

        [DisplayName("File Id")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int FileId
        {
            get { return fileId; }
            set
            {
                if (fileId == value)
                    return;

                fileId = value;
                NotifyPropertyChanged("FileId");
            }
        }

        private string fileName;

        /// <summary>
        /// Uses SizeToHeader instead of Auto, so this column's width follows its header rather than
        /// the file names in the rows.
        /// </summary>
        [DisplayName("File Name")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public string FileName
        {
            get { return fileName; }
            set
            {
                if (fileName == value)
                    return;

                fileName = value;
                NotifyPropertyChanged("FileName");
            }
        }

        private bool showPrices;

        [Display(Order = 7)]
        [DisplayName("Show Prices")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public bool ShowPrices
        {
            get { return showPrices; }
            set
            {
                if (showPrices == value)
                    return;

                showPrices = value;
                NotifyPropertyChanged("ShowPrices");
            }
        }

        private decimal total;

        [Display(Order = 8)]
        [DisplayName("Total")]
        [DisplayDataFormat(Format = "N2")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public decimal Total
        {
            get { return total; }
            set
            {
                // Decimal equality ignores scale, so 10.5m and 10.50m are equal. Changing only
                // trailing zeros raises nothing and leaves ObjectState as it is.
                if (total == value)
                    return;

                total = value;
                NotifyPropertyChanged("Total");
            }
        }

        private decimal monthlyTotal;

        [Display(Order = 9)]
        [DisplayName("Monthly Total")]
        [DisplayDataFormat(Format = "N2")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public decimal MonthlyTotal
        {
            get { return monthlyTotal; }
            set
            {
                if (monthlyTotal == value)
                    return;

                monthlyTotal = value;
                NotifyPropertyChanged("MonthlyTotal");
            }
        }

        private bool isLocked;

        [Display(Order = 10)]
        [DisplayName("Is Locked")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public bool IsLocked
        {
            get { return isLocked; }
            set
            {
                if (isLocked == value)
                    return;

                isLocked = value;
                NotifyPropertyChanged("IsLocked");
            }
        }

        /// <summary>
        /// The list setters compare references, so adding, removing or editing items inside the
        /// same list raises nothing and leaves ObjectState unchanged. Only assigning a different
        /// list instance notifies.
        /// </summary>
        private List<OfferProductLine> productLines;

        [Display(AutoGenerateField = false)]
        public List<OfferProductLine> ProductLines
        {
            get { return productLines; }
            set
            {
                if (productLines == value)
                    return;

                productLines = value;
                NotifyPropertyChanged("ProductLines");
            }
        }

        private List<OfferTemplate> templates;

        [Display(AutoGenerateField = false)]
        public List<OfferTemplate> Templates
        {
            get { return templates; }
            set
            {
                if (templates == value)
                    return;

                templates = value;
                NotifyPropertyChanged("Templates");
            }
        }

        private List<OfferTextLine> textLines;

        [Display(AutoGenerateField = false)]
        public List<OfferTextLine> TextLines
        {
            get { return textLines; }
            set
            {
                if (textLines == value)
                    return;

                textLines = value;
                NotifyPropertyChanged("TextLines");
            }
        }

        private OfferContractInformation contractInformation;

        /// <summary>
        /// Also compared by reference. Changes inside the OfferContractInformation object raise
        /// that object's own event, which is not forwarded here, so they do not mark this offer
        /// Modified.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public OfferContractInformation ContractInformation
        {
            get { return contractInformation; }
            set
            {
                if (contractInformation == value)
                    return;

                contractInformation = value;
                NotifyPropertyChanged("ContractInformation");
            }
        }

        private DateTime created;

        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayName("Created")]
        [ReadOnly(true)]
        public DateTime Created
        {
            get { return created; }
            set
            {
                if (created == value)
                    return;

                created = value;
                NotifyPropertyChanged("Created");
            }
        }

        private string createdUser;

        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayName("CreatedUser")]
        [ReadOnly(true)]
        public string CreatedUser
        {
            get { return createdUser; }
            set
            {
                if (createdUser == value)
                    return;

                createdUser = value;
                NotifyPropertyChanged("CreatedUser");
            }
        }

        private DateTime lastEdit;

        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayName("LastEdit")]
        [ReadOnly(true)]
        public DateTime LastEdit
        {
            get { return lastEdit; }
            set
            {
                if (lastEdit == value)
                    return;

                lastEdit = value;
                NotifyPropertyChanged("LastEdit");
            }
        }

        private string lastEditUser;

        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayName("LastEditUser")]
        [ReadOnly(true)]
        public string LastEditUser
        {
            get { return lastEditUser; }
            set
            {
                if (lastEditUser == value)
                    return;

                lastEditUser = value;
                NotifyPropertyChanged("LastEditUser");
            }
        }

        /// <summary>
        /// This method is public, so outside code can call it too. Any name missing from the
        /// exception list, even one that matches no property here, marks an Unchanged offer
        /// Modified.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                // Handlers run before the state transition below, so on a first edit a handler
                // reacting to, say, Total still sees ObjectState as Unchanged.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            // Without ObjectState in this list, assigning ObjectState = Unchanged would raise a
            // notification that flips the offer straight back to Modified, so a reset could never
            // hold. IsExpanded is listed too, so a caller passing that name leaves the state
            // alone.
            List<string> exceptions = new List<string>()
            {
                "ObjectState", "IsExpanded", "ObjectStateImage"
            };

            if (!exceptions.Contains(propertyName))
            {
                // Only Unchanged moves to Modified. Added and Deleted stay as they are, and
                // Modified stays Modified.
                if (this.ObjectState == ObjectState.Unchanged)
                {
                    // Example: on an Unchanged offer, setting Total from 0 to 12.5 raises Total,
                    // then this line goes through the ObjectState setter and raises ObjectState
                    // and ObjectStateImage. Both of those names are exceptions, so the chain stops
                    // there.
                    this.ObjectState = ObjectState.Modified;
                }
            }
        }

        /// <summary>
        /// On a first edit, handlers see the data property's notification first, followed by
        /// ObjectState and ObjectStateImage.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
