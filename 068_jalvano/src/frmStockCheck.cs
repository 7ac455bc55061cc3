/*
 * Builds a stock report that merges product rows from a database stored procedure with the product
 * list from the e-conomic API client, and shows it in a pivot grid filled to the form. On load,
 * the data is fetched asynchronously and then given to a newly created pivot grid. Each database
 * row becomes one report row tagged "ipo", or "ipo+economic" when a product with the same number
 * exists in e-conomic. E-conomic products whose number appears in no database row are then added
 * as "economic" rows. The available-stock figure comes from e-conomic stock less customer orders
 * less the printed delivery note count.
 */
using ApiClients.EconomicAPI;
using Autofac;
using jalvoTra;
using elbeLix;

using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace jalvano
{
    public partial class frmStockCheck : mdiChild
    {
        /// <summary>
        /// Resolved once from the container in the constructor and used for every product fetch.
        /// </summary>
        private readonly IEconomicProductClient economicProductClient;
        public frmStockCheck()
        {
            InitializeComponent();
            economicProductClient = IOC.diContainer.Resolve<IEconomicProductClient>();
        }

        protected override async void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            var pivotGrid = new iPivotGrid();
            pivotGrid.Dock = DockStyle.Fill;
            pivotGrid.Visible = true;
            pivotGrid.ShowRadPivotFields(true);


            Controls.Add(pivotGrid);

            // The grid is added before the await, so the form appears empty until the stored
            // procedure and the API call both finish.
            DataTable dt = await GetStockReportDataTable();
            pivotGrid.LoadDefaultPivot(null, dt, false);
            pivotGrid.DataSource = dt;
        }

        private async Task<DataTable> GetStockReportDataTable()
        {
            DataTable stockReportDataTable = CreateStockReportDataTable();

            var ipoProductsDataTable = MDIMain.GetDataTable("EXEC PBXCommon.dbo.CreateStockReport");
            var economicProducts = await economicProductClient.GetProducts(Helper.WLOperatorID);
            var ipoEconomicProductIds = new System.Collections.Generic.List<string>();
            foreach (DataRow row in ipoProductsDataTable.Rows)
            {
                var newRow = stockReportDataTable.NewRow();

                // These direct casts need every listed column to be non-null and of exactly the
                // cast type; a DBNull or different type throws.
                var economicID = (string)row["EconomicID"];
                ipoEconomicProductIds.Add(economicID);
                var deliveryNotePrinted = (int)row["IpoDeliveryNotePrintedCount"];
                newRow["e-conomic varenummer"] = economicID;
                newRow["Product Description"] = (string)row["IpoProductDescription"];
                newRow["ipo Kostpris"] = (decimal)row["IpoCostPrice"];
                newRow["ipo flgs.udskr."] = deliveryNotePrinted;
                // Placeholder for products missing from e-conomic; SetEconomicData overwrites it
                // when a match is found.
                newRow["Disponibel beholdning"] = deliveryNotePrinted;

                newRow["Almeren ordrer"] = (decimal)row["RenleniaOrderCount"];
                newRow["Veldetia ordrer"] = (decimal)row["VeldetiaOrderCount"];
                newRow["Evreno ordrer"] = (decimal)row["CylaniaOrderCount"];
                newRow["Cylelor ordrer"] = (decimal)row["CylelorOrderCount"];
                newRow["CalveRen ordrer"] = (decimal)row["CalveRenOrderCount"];
                newRow["zalmenix ordrer"] = (decimal)row["ZalmenixOrderCount"];

                // Matches on product number and takes the first e-conomic product with that
                // number.
                var economicProduct = economicProducts.Data.FirstOrDefault(p => p.ProductNumber == economicID);
                if (economicProduct != null)
                {
                    SetEconomicData(newRow, economicProduct, deliveryNotePrinted);
                    newRow["System"] = "ipo+economic";
                }
                else
                {
                    newRow["System"] = "ipo";
                }

                stockReportDataTable.Rows.Add(newRow);
            }

            // Products already reported through a database row are skipped here so that no product
            // number appears twice between the two sources.
            var economicProductsMissingInIpo = economicProducts.Data.Where(p => !ipoEconomicProductIds.Contains(p.ProductNumber)).ToList();
            foreach (var economicProduct in economicProductsMissingInIpo)
            {
                var newRow = stockReportDataTable.NewRow();
                newRow["e-conomic varenummer"] = economicProduct.ProductNumber;
                newRow["Product Description"] = economicProduct.Name;
                newRow["System"] = "economic";
                // With no database row, no delivery notes are counted, so the available stock is
                // stock less customer orders.
                SetEconomicData(newRow, economicProduct, 0);
                stockReportDataTable.Rows.Add(newRow);
            }



            return stockReportDataTable;
        }

        private void SetEconomicData(DataRow row, global::Economic.ThirdPartyModels.Models.EconomicProduct economicProduct, int deliveryNotePrinted)
        {
            row["e-conomic gns. Kostpris"] = economicProduct.CostPrice;
            if (economicProduct.Inventory != null)
            {
                // Example: cost price 50, 10 in stock, 3 ordered by customers, 2 delivery notes
                // printed gives a stock value of 500 and available stock of 10 - 3 - 2 = 5.
                row["e-conomic lagerværdi"] = economicProduct.CostPrice * economicProduct.Inventory.InStock;
                row["e-conomic beholdning"] = economicProduct.Inventory.InStock;
                row["e-conomic ordrer"] = economicProduct.Inventory.OrderedByCustomers;
                row["Disponibel beholdning"] = economicProduct.Inventory.InStock - economicProduct.Inventory.OrderedByCustomers - deliveryNotePrinted;
            }
            else
            {
                // With no inventory data, the stock figures are 0 and the available stock is 0
                // less the delivery notes printed.
                row["e-conomic lagerværdi"] = 0;
                row["e-conomic beholdning"] = 0;
                row["e-conomic ordrer"] = 0;
                row["Disponibel beholdning"] = -deliveryNotePrinted;
            }
        }

        private DataTable CreateStockReportDataTable()
        {
            // Column names here must match exactly the names written in GetStockReportDataTable
            // and SetEconomicData. Columns a row never sets stay DBNull, for example the database
            // figures on "economic" rows and the e-conomic figures on "ipo" rows.
            var stockReportDataTable = new DataTable();

            stockReportDataTable.Columns.Add("e-conomic varenummer", typeof(string));
            stockReportDataTable.Columns.Add("Product Description", typeof(string));
            stockReportDataTable.Columns.Add("ipo Kostpris", typeof(decimal));
            stockReportDataTable.Columns.Add("e-conomic gns. Kostpris", typeof(decimal));
            stockReportDataTable.Columns.Add("e-conomic lagerværdi", typeof(decimal));
            stockReportDataTable.Columns.Add("e-conomic beholdning", typeof(decimal));
            stockReportDataTable.Columns.Add("e-conomic ordrer", typeof(decimal));
            stockReportDataTable.Columns.Add("ipo flgs.udskr.", typeof(int));
            stockReportDataTable.Columns.Add("Disponibel beholdning", typeof(decimal));
            stockReportDataTable.Columns.Add("Almeren ordrer", typeof(decimal));
            stockReportDataTable.Columns.Add("Veldetia ordrer", typeof(decimal));
            stockReportDataTable.Columns.Add("Evreno ordrer", typeof(decimal));
            stockReportDataTable.Columns.Add("Cylelor ordrer", typeof(decimal));
            stockReportDataTable.Columns.Add("CalveRen ordrer", typeof(decimal));
            stockReportDataTable.Columns.Add("zalmenix ordrer", typeof(decimal));
            stockReportDataTable.Columns.Add("System", typeof(string));

            return stockReportDataTable;
        }
    }
}
