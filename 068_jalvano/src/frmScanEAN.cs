/*
 * Lets a user scan or type an EAN and adds the matching product to an order's line table. The
 * click handler asks the product API for products with that EAN and takes the first. It then asks
 * the price API for that product's current price for the current operator and company. Finally it
 * either raises the quantity of an existing line for the product or appends a new line. A failed
 * or empty lookup shows a message in the red label and leaves the table unchanged. The caller's
 * DataTable is changed in place, and addedWares reports whether a new line was appended.
 */
using ApiClients.OrderAPI;
using ApiClients.SalePricesAPI.Interfaces;
using Autofac;
using CommonDTO;
using Butterfly.Contracts.DTOs;
using SalesPricesSystem.Contracts.DTOs;
using jalvoTra;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace jalvano
{
    public class frmScanEAN : Form
    {

        private readonly IProductClient productClient;
        private readonly IPriceClient priceClient;
        /// <summary>
        /// Set only when a new row is appended; raising the quantity of an existing line returns
        /// before reaching it.
        /// </summary>
        public bool addedWares = false;
        /// <summary>
        /// This is the caller's table, shared by reference, so its rows are edited directly.
        /// </summary>
        public DataTable dtOrderlines;
        public int orderID;
        private RadButton radButton1;
        private RadButtonTextBox radButtonTextBox1;
        private RadLabel radLabel1;
        private System.ComponentModel.IContainer components = null;

        public frmScanEAN(DataTable dtOrderlines, int orderID)
        {
            productClient = IOC.diContainer.Resolve<IProductClient>();
            priceClient = IOC.diContainer.Resolve<IPriceClient>();

            this.dtOrderlines = dtOrderlines;
            this.orderID = orderID;
            InitializeComponent();



        }
        private async void radButton1_Click(object sender, EventArgs e)
        {
            CommonDTO.ResponseDTO<System.Collections.Generic.List<ProductDTO>> response = await productClient.GetProductsByEAN(Helper.WLOperatorID, radButtonTextBox1.Text);

            if (!response.Success)
            {
                radLabel1.Text = response.Message;
                return;
            }

            // Only the first product returned for the EAN is used.
            ProductDTO product = response.Data.FirstOrDefault();

            if (product == null)
            {
                radLabel1.Text = "No product found.";
                return;
            }

            CommonDTO.ResponseDTO<OrderProductPriceDTO> priceResponse = await priceClient
               .GetProductPrice(Helper.WLOperatorID, Helper.company.Id, product.Id, DateTime.Now);

            if (!priceResponse.Success)
            {
                radLabel1.Text = priceResponse.Message;
                return;
            }

            var price = priceResponse.Data;

            // Builds a filter such as "ProductID = 42"; a match means the product is already on
            // the order.
            DataRow[] row = dtOrderlines.Select(String.Format("ProductID = {0}", product.Id));

            if (row.Length > 0)
            {
                // Each repeat scan of the same EAN adds one, so a line at quantity 2 becomes 3.
                row[0]["Quantity"] = Convert.ToDecimal(row[0]["Quantity"]) + 1;
                return;
            }

            else
            {
                DataRow orderline = dtOrderlines.NewRow();
                orderline["OrderID"] = orderID;
                orderline["ProductID"] = product.Id;
                orderline["Quantity"] = 1;
                orderline["Description"] = product.Description;
                orderline["Comment"] = "";
                orderline["Price"] = price.Price;
                // Missing optional price fields default to 0 or false, so the new row holds no
                // null values in these columns.
                orderline["MonthlyFee"] = price.MonthlyFee != null ? price.MonthlyFee : 0;
                orderline["Discount"] = price.Discount != null ? price.Discount : 0;
                orderline["IsPercentageDiscount"] = price.IsPercentageDiscount != null ? price.IsPercentageDiscount : false;
                orderline["MonthlyFeeDiscount"] = price.MonthlyFeeDiscount != null ? price.MonthlyFeeDiscount : 0;
                orderline["IsPercentageMonthlyFeeDiscount"] = price.IsPercentageMonthlyFeeDiscount != null ? price.IsPercentageMonthlyFeeDiscount : false;

                dtOrderlines.Rows.Add(orderline);


            }



            addedWares = true;



        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.radButton1 = new RadButton();
            this.radButtonTextBox1 = new RadButtonTextBox();
            this.radLabel1 = new RadLabel();
            ((ISupportInitialize)(this.radButton1)).BeginInit();
            ((ISupportInitialize)(this.radButtonTextBox1)).BeginInit();
            ((ISupportInitialize)(this.radLabel1)).BeginInit();
            this.SuspendLayout();
            // 
            // radButton1
            // 
            this.radButton1.Location = new Point(281, 31);
            this.radButton1.Name = "radButton1";
            this.radButton1.Size = new Size(110, 24);
            this.radButton1.TabIndex = 0;
            this.radButton1.Text = "Ok";
            this.radButton1.Click += new EventHandler(this.radButton1_Click);
            // 
            // radButtonTextBox1
            // 
            this.radButtonTextBox1.Location = new Point(32, 33);
            this.radButtonTextBox1.Name = "radButtonTextBox1";
            this.radButtonTextBox1.Size = new Size(229, 20);
            this.radButtonTextBox1.TabIndex = 0;
            // 
            // radLabel1
            // 
            this.radLabel1.ForeColor = Color.DarkRed;
            this.radLabel1.Location = new Point(32, 60);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new Size(2, 2);
            this.radLabel1.TabIndex = 1;
            // 
            // frmScanEAN
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(421, 90);
            this.Controls.Add(this.radLabel1);
            this.Controls.Add(this.radButtonTextBox1);
            this.Controls.Add(this.radButton1);
            this.Name = "frmScanEAN";
            this.Text = "frmScanEAN";
            ((ISupportInitialize)(this.radButton1)).EndInit();
            ((ISupportInitialize)(this.radButtonTextBox1)).EndInit();
            ((ISupportInitialize)(this.radLabel1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
