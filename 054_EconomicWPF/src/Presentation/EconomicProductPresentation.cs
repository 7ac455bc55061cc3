/*
 * Carries one product as a flat grid row of auto-properties with no change notification. Display
 * Order fixes the visible columns, from Name through the In Economic flag. Every property is
 * read-only in the grid. ObjectState, Id, WlOperatorId and ProductGroupId stay on the row without
 * generated columns.
 */
using EconomicWPF.Layout;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Telerik.Windows.Controls;
using WpfControls.Attributes;

namespace EconomicWPF.Presentation
{
    /// <summary>
    /// Grid row for one product, mapped by name from ProductDTO (ProductGroupName is flattened
    /// from ProductGroup.Name). Read-only: the product list offers no editing.
    /// </summary>
    public class EconomicProductPresentation
    {
        /// <summary>
        /// This is a plain auto-property: assigning it raises no event, and nothing on this row
        /// sets it.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState { get; set; }

        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int Id { get; set; }

        /// <summary>
        /// Like Id, this stays on the row but is not generated as a grid column.
        /// </summary>
        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int WlOperatorId { get; set; }

        [Display(Order = 1)]
        [DisplayName("Name")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string Name { get; set; }

        [Display(Order = 2)]
        [DisplayName("Description")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string Description { get; set; }

        [Display(Order = 3)]
        [DisplayName("Economic Product Id")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string EconomicProductId { get; set; }

        /// <summary>
        /// The "Product Group" filter matches on this id.
        /// </summary>
        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int ProductGroupId { get; set; }

        [Display(Order = 4)]
        [DisplayName("Product Group")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string ProductGroupName { get; set; }

        /// <summary>
        /// Price, CostPrice and MonthlyFee are shown as given, and no amount on this row is derived
        /// from another.
        /// </summary>
        [Display(Order = 5)]
        [DisplayName("Price")]
        [ReadOnly(true)]
        public decimal Price { get; set; }

        [Display(Order = 6)]
        [DisplayName("Cost Price")]
        [ReadOnly(true)]
        public decimal CostPrice { get; set; }

        [Display(Order = 7)]
        [DisplayName("Monthly Fee")]
        [ReadOnly(true)]
        public decimal MonthlyFee { get; set; }

        [Display(Order = 8)]
        [DisplayName("In Economic")]
        [ReadOnly(true)]
        public bool InEconomic { get; set; }
    }
}
