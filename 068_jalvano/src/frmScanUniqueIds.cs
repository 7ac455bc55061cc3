/*
 * Lets the user scan a unique ID and turns the matching ware into an order line in the caller's
 * DataTable, recording the ware in the caller's list. On load the operator's products are fetched
 * into a cache, and a line can only be added once that cache holds the product. A scan (Enter or
 * "+") looks up wares by the ID: one ware in stock or reserved is added at once, while several
 * fill the product drop-down so the user picks one and confirms with Ok. SetOrderLine prices the
 * product and either raises an existing line's quantity or adds a new row. The form closes on
 * success, and the caller reads addedWares, dtOrderlines and orderWares.
 */
using ApiClients.OrderAPI;
using ApiClients.SalePricesAPI.Interfaces;
using ApiClients.WarehouseAPI;
using Autofac;
using Butterfly.Contracts.DTOs;
using CommonDTO;
using jalvoTra;
using SalesPricesSystem.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Warehouse.Contracts.DTO;
using Warehouse.Contracts.Enums;
using ProductDTO = Butterfly.Contracts.DTOs.ProductDTO;

namespace jalvano
{
    public partial class frmScanUniqueIds : Form
    {
        private readonly IProductClient productClient;
        private readonly IPriceClient priceClient;
        private readonly IWarehouseClient warehouseClient;
        /// <summary>
        /// Product cache filled in Load; SetOrderLine and the drop-down look products up here, so a
        /// product missing from it can't be added.
        /// </summary>
        private List<ProductDTO> productDTOs = new List<ProductDTO>();
        private List<WareDTO> wareDTOs = new List<WareDTO>();
        /// <summary>
        /// orderWares and dtOrderlines are the caller's own objects and are changed in place;
        /// addedWares turns true once a line is added.
        /// </summary>
        public List<WareDTO> orderWares;
        public DataTable dtOrderlines;
        public int orderID;
        public bool addedWares = false;

        public frmScanUniqueIds(DataTable dtOrderlines, int orderID, List<WareDTO> orderWares)
        {
            productClient = IOC.diContainer.Resolve<IProductClient>();
            priceClient = IOC.diContainer.Resolve<IPriceClient>();
            warehouseClient = IOC.diContainer.Resolve<IWarehouseClient>();

            this.dtOrderlines = dtOrderlines;
            this.orderWares = orderWares;
            this.orderID = orderID;
            InitializeComponent();
        }

        private async void frmScanUniqueIds_Load(object sender, EventArgs e)
        {
            // If this call fails the cache stays empty and every later SetOrderLine reports "no
            // products found".
            var response = await productClient.GetProducts(Helper.WLOperatorID);

            if (response.Success)
                productDTOs.AddRange(response.Data);
        }

        private async void radTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // True only when a single ware was added; several wares return false so the form
                // stays open for a choice.
                var success = await GetProduct();
                if (success)
                    this.Close();

            }
        }

        private async void radButton3_Click(object sender, EventArgs e)
        {
            var success = await GetProduct();
            if (success)
                Close();
        }

        private async void radButton1_Click(object sender, EventArgs e)
        {
            // DataSource is set only after a scan that returned several wares.
            if (radProducts.DataSource != null)
            {
                var product = radProducts.SelectedItem.Value as ProductDTO;

                // The ware recorded is taken from wareDTOs of the latest scan, so Ok must follow
                // the scan that filled the list.
                var onOrder = await SetOrderLine(product.Id);
                if (onOrder)
                    Close();
            }
        }

        private async Task<bool> GetProduct()
        {
            var response = await warehouseClient.GetWaresByUniqueId(Helper.WLOperatorID, radTextBox1.Text);
            if (!response.Success)
            {
                radLabelError.Text = "no products found";
                return false;
            }

            // Only in-stock or reserved wares from this scan are kept for SetOrderLine.
            wareDTOs.Clear();
            wareDTOs.AddRange(response.Data.Where(x => x.Status == Status.INSTOCK || x.Status == Status.RESERVED));

            // A single ware is added directly, but only when it is in stock or reserved.
            if (response.Data.Count == 1)
            {
                if (response.Data[0].Status != Status.INSTOCK && response.Data[0].Status != Status.RESERVED)
                {
                    radLabelError.Text = "no products in stock";
                    return false;
                }

                var success = await SetOrderLine(response.Data[0].ProductID);
                if (!success)
                    return false;
            }
            // Several wares return false so the user picks from the list and finishes with Ok.
            if (response.Data.Count > 1)
            {
                var products = new List<ProductDTO>();
                foreach (var i in response.Data)
                {
                    // Reserved wares are not offered here, and each ware adds its product, so one
                    // product can be listed twice. Products that were not cached are skipped.
                    if (i.Status == Status.INSTOCK)
                    {
                        var cached = productDTOs.FirstOrDefault(x => x.Id == i.ProductID);
                        if (cached != null)
                            products.Add(cached);
                    }
                }
                radProducts.DataSource = products;
                radProducts.DisplayMember = "name";
                return false;
            }

            addedWares = true;
            return true;
        }

        private async Task<bool> SetOrderLine(int productId)
        {
            // The product must be in the cache filled on load.
            var product = productDTOs.FirstOrDefault(x => x.Id == productId);
            if (product == null)
            {
                radLabelError.Text = "no products found";
                return false;
            }

            // Price is looked up for the current company at the current time.
            var priceResponse = await priceClient.GetProductPrice(Helper.WLOperatorID, Helper.company.Id, product.Id, DateTime.Now);
            if (!priceResponse.Success)
            {
                radLabelError.Text = "could not find product in priceList";
                return false;
            }
            var price = priceResponse.Data;

            // The filter reads like "ProductID = 42"; if such a line has Quantity 2 it becomes 3
            // and no new row is made.
            var row = dtOrderlines.Select(string.Format("ProductID = {0}", product.Id));
            if (row.Length > 0)
            {
                row[0]["Quantity"] = Convert.ToDecimal(row[0]["Quantity"]) + 1;
                // The first ware in wareDTOs with this product ID is recorded against the order.
                orderWares.Add(wareDTOs.Where(x => x.ProductID == productId).First());
                addedWares = true;
                return true;
            }

            // Nullable price parts fall back to 0 or false through GetValueOrDefault.
            var orderline = dtOrderlines.NewRow();

            orderline["OrderID"] = orderID;
            orderline["ProductID"] = product.Id;
            orderline["Quantity"] = 1;
            orderline["Description"] = product.Description;
            orderline["Comment"] = "";
            orderline["Price"] = price.Price;
            orderline["MonthlyFee"] = price.MonthlyFee.GetValueOrDefault();
            orderline["Discount"] = price.Discount.GetValueOrDefault();
            orderline["IsPercentageDiscount"] = price.IsPercentageDiscount.GetValueOrDefault();
            orderline["MonthlyFeeDiscount"] = price.MonthlyFeeDiscount.GetValueOrDefault();
            orderline["IsPercentageMonthlyFeeDiscount"] = price.IsPercentageMonthlyFeeDiscount.GetValueOrDefault();
            dtOrderlines.Rows.Add(orderline);

            orderWares.Add(wareDTOs.Where(x => x.ProductID == productId).First());
            addedWares = true;
            return true;
        }
    }
}
