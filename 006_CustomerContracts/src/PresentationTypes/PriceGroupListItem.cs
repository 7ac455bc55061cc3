/*
 * Turns a PriceGroup enum value into its integer value and its enum member name for display in a
 * list.
 */
using CustomerContracts.Contracts.Enums;

namespace CustomerContracts.PresentationTypes
{
    public class PriceGroupListItem
    {
        public PriceGroupListItem(PriceGroup priceGroup)
        {
            this.PriceGroup = (int)priceGroup;
            this.Text = priceGroup.ToString();
        }

        public int PriceGroup { get; set; }
        public string Text { get; set; }
    }
}
