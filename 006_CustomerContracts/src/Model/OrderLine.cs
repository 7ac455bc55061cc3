/*
 * Order line model for a generated grid. It extends the order line DTO, is built from an existing
 * DTO, and re-declares base properties only to attach column attributes. Visible columns get a
 * caption, an order and read-only status. The key, pricing and discount fields are overridden only
 * to hide them with AutoGenerateField = false, and every override passes straight through to the
 * base. The extra text columns are derived from the related Product and CommunicationArea.
 */
using CustomerContracts.Contracts.DTOs;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using WpfControls.Converters;

namespace CustomerContracts.Model
{
    public class OrderLine : OrderLineDTO
    {
        public OrderLine() : base() { }
        public OrderLine(OrderLineDTO orderLine)
        {
            // The passed DTO is not stored; its values reach this instance only through
            // FillBaseProperties.
            this.FillBaseProperties(orderLine);
        }

        [DisplayName("Id")]
        [Display(Order = 1)]
        [ReadOnly(true)]
        public override int Id { get => base.Id; set => base.Id = value; }

        [DisplayName("Product")]
        [Display(Order = 2)]
        [ReadOnly(true)]
        public string ProductName => Product.Name;

        [DisplayName("Quantity")]
        [Display(Order = 3)]
        [ReadOnly(true)]
        public override decimal Quantity { get => base.Quantity; set => base.Quantity = value; }

        [DisplayName("Description")]
        [Display(Order = 4)]
        [ReadOnly(true)]
        public string Description => Product.Description;

        [DisplayName("Type")]
        [Display(Order = 5)]
        [ReadOnly(true)]
        public string ProductGroupName => Product.ProductGroup.OrderType?.Name;

        [DisplayName("Communication Area")]
        [Display(Order = 6)]
        [ReadOnly(true)]
        public string CommunicationAreaName => CommunicationArea?.Name;

        /// <summary>
        /// The overrides from here on exist only to hide these base properties from the generated
        /// columns; getters and setters pass straight through.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public override int OrderId { get => base.OrderId; set => base.OrderId = value; }
        [Display(AutoGenerateField = false)]
        public override int ProductId { get => base.ProductId; set => base.ProductId = value; }
        [Display(AutoGenerateField = false)]
        public override ProductDTO Product { get => base.Product; set => base.Product = value; }
        [Display(AutoGenerateField = false)]
        public override decimal Price { get => base.Price; set => base.Price = value; }
        [Display(AutoGenerateField = false)]
        public override decimal? Discount { get => base.Discount; set => base.Discount = value; }
        [Display(AutoGenerateField = false)]
        public override bool? IsPercentageDiscount { get => base.IsPercentageDiscount; set => base.IsPercentageDiscount = value; }
        [Display(AutoGenerateField = false)]
        public override decimal MonthlyFee { get => base.MonthlyFee; set => base.MonthlyFee = value; }
        [Display(AutoGenerateField = false)]
        public override decimal? MonthlyFeeDiscount { get => base.MonthlyFeeDiscount; set => base.MonthlyFeeDiscount = value; }
        [Display(AutoGenerateField = false)]
        public override bool? IsPercentageMonthlyFeeDiscount { get => base.IsPercentageMonthlyFeeDiscount; set => base.IsPercentageMonthlyFeeDiscount = value; }
    }
}
