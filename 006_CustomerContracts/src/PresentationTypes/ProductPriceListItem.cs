/*
 * Wraps a product price DTO for a list; an entry is read-only when the price's CompanyId is 0.
 */
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Contracts.Enums;

namespace CustomerContracts.PresentationTypes
{
   public  class ProductPriceListItem
    {
        private bool isReadOnly;
        private ProductPriceDTO price;

        public ProductPriceListItem(ProductPriceDTO price)
        {
            this.price = price;
            isReadOnly = price.CompanyId == 0;
        }

        /// <summary>
        /// A new entry is editable and starts with an empty DTO.
        /// </summary>
        public ProductPriceListItem()
        {
            IsReadOnly = false;
            Price = new ProductPriceDTO();
        }

        public bool IsReadOnly { get => isReadOnly; set => isReadOnly = value; }
        public ProductPriceDTO Price { get => price; set => price = value; }
    }
}
