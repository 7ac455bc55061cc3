/*
 * Wraps a ProductPriceDTO for editing inside a Product's PriceList. It tracks an ObjectState that
 * starts as Added for new prices and turns Modified on the first change event. Its company list is
 * handed in through SetCompanies and may be extended with a placeholder for its own company.
 */
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Layout;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using WpfControls.Converters;

namespace CustomerContracts.Model
{
    public class ProductPrice : ProductPriceDTO, INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the DTO given to the constructor, or a fresh empty one for a price created with no
        /// arguments.
        /// </summary>
        private ProductPriceDTO _price;
        private List<CompanyDTO> companies;
        private string communicationAreaName;
        private ObjectState objectState = ObjectState.Unchanged;

        public ProductPrice()
        {
            _price = new ProductPriceDTO();
            ObjectState = ObjectState.Added;
        }

        public ProductPrice(ProductPriceDTO price)
        {
            this.FillBaseProperties(price);
            _price = price;
            // A price whose Id is 0 starts Added; any other Id leaves it Unchanged.
            if (price.Id == 0)
            {
                ObjectState = ObjectState.Added;
            }
        }

        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get => objectState; set
            {
                if (objectState == value) return;
                objectState = value;
                NotifyPropertyChanged();
            }
        }
        [Display(AutoGenerateField = false)]
        public List<CompanyDTO> Companies
        {
            get => companies;
            protected set
            {
                companies = value;
                // If CompanyId is missing from the list, a placeholder is appended to the caller's
                // list itself, with that Id as both Id and Name. For example, CompanyId 7 with
                // companies 1 and 2 adds {7, "7"}. A null list or a null CompanyId changes
                // nothing, and assigning Companies raises no event.
                if (CompanyId.HasValue && companies != null && companies.Any(c => c.Id == CompanyId) == false)
                {
                    companies.Add(new CompanyDTO() { Id = (int)CompanyId, Name = CompanyId.ToString() });
                }
            }
        }

        [Display(AutoGenerateField = false)]
        public string CommunicationAreaName
        {
            get => communicationAreaName; set
            {
                if (communicationAreaName == value)
                    return;

                communicationAreaName = value;
                NotifyPropertyChanged();
            }
        }

        public void SetCompanies(List<CompanyDTO> companies)
        {
            Companies = companies;
        }

        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // Any change other than ObjectState turns Unchanged into Modified. The resulting event
            // also reaches the owning Product through its handler.
            if (propertyName != "ObjectState" && ObjectState == ObjectState.Unchanged)
            {
                ObjectState = ObjectState.Modified;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

    }
}
