/*
 * Extends ProductDTO for grid editing. Display attributes choose which inherited and added members
 * appear as columns and in what order. The class tracks an ObjectState that moves from Unchanged
 * to Modified on the first change event. PriceList lazily wraps the DTO's Prices in ProductPrice
 * objects and subscribes to them, so any price or collection change is re-raised as a change of
 * Prices and PriceList, which in turn marks the product Modified. SetCompanies hands one shared
 * company list to every price. Service codes are edited directly on the inherited
 * ProductServiceCodes list.
 */
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Layout;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using WpfControls.Converters;

namespace CustomerContracts.Model
{
    public class Product : ProductDTO, INotifyPropertyChanged
    {
        private bool hasPrice;
        /// <summary>
        /// Both constructors leave a product Unchanged. Only NotifyPropertyChanged or a direct
        /// assignment moves the state.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;
        private bool isCopying = false;
        /// <summary>
        /// Null until the first read of PriceList or an assignment through its setter.
        /// </summary>
        private ObservableCollection<ProductPrice> priceList = null;
        public Product()
        {
        }

        public Product(ProductDTO product)
        {
            this.FillBaseProperties(product);
        }

        public void UpdateValues(Product source)
        {
            if (isCopying) return;
            isCopying = false;
        }

        [Display(AutoGenerateField = false)]
        public override ProductGroupDTO ProductGroup { get => base.ProductGroup; set => base.ProductGroup = value; }

        /// <summary>
        /// These overrides only add display metadata and forward to the base members. Setting them
        /// raises no PropertyChanged, so they do not mark the product Modified.
        /// </summary>
        [Display(Order = 2)]
        public override int Id { get => base.Id; set => base.Id = value; }

        [DisplayName("Name")]
        [Display(Order = 3)]
        public override string Name { get => base.Name; set => base.Name = value; }


        [DisplayName("Description")]
        [Display(Order = 4)]
        public override string Description { get => base.Description; set => base.Description = value; }

        [DisplayName("Price")]
        [Display(Order = 5)]
        public override decimal Price { get => base.Price; set => base.Price = value; }

        /// <summary>
        /// Null when ProductGroup is null.
        /// </summary>
        [DisplayName("Product Group")]
        [Display(Order = 5)]
        public string ProductGroupType { get { return ProductGroup?.Name; } }

        [DisplayName("Obsolete")]
        [ReadOnly(true)]
        [Display(Order = 6)]
        public bool ObsoleteMapped
        {
            get
            {
                // A missing Obsolete value is shown as false, so the read-only column always gets
                // a bool.
                if (!Obsolete.HasValue)
                {
                    return false;
                }

                return (bool)Obsolete;
            }
        }
        [Display(Order = 7)]
        [DisplayName("Has Company Price")]
        [ReadOnly(true)]
        public bool HasPrice
        {
            get
            {
                return hasPrice;
            }
            set
            {
                if (hasPrice != value)
                {
                    hasPrice = value;
                    NotifyPropertyChanged();
                }
            }
        }

        [Display(AutoGenerateField = false)]
        public ObservableCollection<ProductPrice> PriceList
        {
            get
            {
                // Built once, on the first read. A null Prices is first replaced with an empty
                // list so the projection has a source, then each DTO is wrapped in a ProductPrice.
                // Building raises no change event and leaves ObjectState as it is. This path does
                // not pass Companies to the prices; SetCompanies does that afterwards.
                if (priceList == null)
                {
                    if (Prices == null)
                    {
                        Prices = new List<ProductPriceDTO>();
                    }

                    priceList = new ObservableCollection<ProductPrice>(Prices.Select(p => new ProductPrice(p)));
                    priceList.CollectionChanged += PriceList_CollectionChanged;
                    foreach (var price in priceList)
                    {
                        price.PropertyChanged += Price_PropertyChanged;
                    }
                }

                return priceList;
            }
            // Assigning the same collection again does nothing, so handlers are never attached
            // twice for it. The lazily built collection in the getter gets its handlers there.
            set
            {
                if (priceList == value)
                    return;

                priceList = value;
                if (priceList != null)
                {
                    priceList.CollectionChanged += PriceList_CollectionChanged;
                    foreach (var price in priceList)
                    {
                        price.PropertyChanged += Price_PropertyChanged;
                        // Each assigned price gets the current Companies, which is still null if
                        // SetCompanies has not run yet.
                        price.SetCompanies(Companies);
                    }
                }
            }
        }

        [Display(AutoGenerateField = false)]
        public List<CompanyDTO> Companies { get; protected set; }

        /// <summary>
        /// Reading PriceList here builds it first if needed, so every current price receives the
        /// same list instance. Prices added later through the collection get it in
        /// PriceList_CollectionChanged. Because ProductPrice may append a placeholder company to
        /// the list it receives, all prices see such additions.
        /// </summary>
        public void SetCompanies(List<CompanyDTO> companies)
        {
            Companies = companies;

            foreach (var price in PriceList)
            {
                price.SetCompanies(Companies);
            }
        }

        /// <summary>
        /// Any property change on a price, including its ObjectState, is re-raised as changes of
        /// Prices and PriceList. Through NotifyPropertyChanged, this turns an Unchanged product
        /// Modified.
        /// </summary>
        private void Price_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged("Prices");
            NotifyPropertyChanged("PriceList");
        }

        private void PriceList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only added items are subscribed and given the company list. Every action, including
            // removals and resets, still raises the two change events below.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (ProductPrice newItem in e.NewItems)
                {
                    newItem.PropertyChanged += Price_PropertyChanged;
                    newItem.SetCompanies(Companies);
                }
            }

            NotifyPropertyChanged("Prices");
            NotifyPropertyChanged("PriceList");
        }

        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get
            {
                return objectState;
            }
            set
            {
                // Returning early on an equal value stops NotifyPropertyChanged from running when
                // nothing changed.
                if (objectState == value) return;
                objectState = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                // Returns a WPF pack URI to an image in the assembly's Layout/Images folder for
                // Modified, Added and Deleted, and null for Unchanged or any other state. The
                // value is recomputed on each read.
                const string baseUri = "pack://application:,,,/CustomerContracts;component/Layout/Images/";
                switch (ObjectState)
                {
                    case ObjectState.Modified:
                        return baseUri + "Modified.png";
                    case ObjectState.Added:
                        return baseUri + "Added.png";
                    case ObjectState.Deleted:
                        return baseUri + "Deleted.png";
                    default:
                        return null;
                }
            }
        }

        private ObservableCollection<CommunicationArea> communicationObsAreas { get; set; }
        public ObservableCollection<CommunicationArea> CommunicationObsAreas
        {
            get
            {
                return communicationObsAreas;
            }

            set
            {
                // Compares by reference, so assigning the same collection again raises nothing and
                // does not mark the product Modified.
                if (value == communicationObsAreas)
                    return;

                communicationObsAreas = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Kept out of generated columns; PriceList is the editable view of this list. Setting
        /// Prices raises no event and does not rebuild a PriceList that was already built.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public override List<ProductPriceDTO> Prices { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            // After the event is raised, an Unchanged product becomes Modified on any change other
            // than ObjectState itself, which raises a second event for ObjectState. Added and
            // Deleted are left alone. For example, setting HasPrice to true on an Unchanged
            // product raises HasPrice, then ObjectState, and the product ends Modified. Excluding
            // ObjectState keeps the state change from re-entering this branch.
            if (new List<string>() { "ObjectState" }.Contains(propertyName) == false && ObjectState == ObjectState.Unchanged && isCopying == false)
            {
                ObjectState = ObjectState.Modified;
            }
        }

        public void AddServiceCode(int id)
        {
            // Adds a code only if no entry already has that ServiceCodeId, so repeated calls leave
            // a single entry. The new entry takes the product's current Id. Neither this method
            // nor RemoveServiceCode raises a change event or changes ObjectState.
            if (ProductServiceCodes.Any(x => x.ServiceCodeId == id) == false)
            {
                ProductServiceCodes.Add(new ProductServiceCodeDTO { ServiceCodeId = id, ProductId = Id });
            }
        }

        public void RemoveServiceCode(int id)
        {
            // Removes every entry with this id. An id that is not present leaves the list
            // unchanged.
            ProductServiceCodes.RemoveAll(x => x.ServiceCodeId == id);
        }
    }
}
