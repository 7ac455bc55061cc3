/*
 * Pairs a Telerik enum member view model with display text for one product combo box entry.
 */
using Telerik.Windows.Data;

namespace CustomerContracts.PresentationTypes
{
    class ProductComboItem
    {
        public ProductComboItem(EnumMemberViewModel productType, string text)
        {
            this.ProductType = productType;
            this.Text = text;
        }

        public EnumMemberViewModel ProductType { get; set; }
        public string Text { get; set; }
    }
}
