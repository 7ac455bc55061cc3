/*
 * Lists the current company's archived invoices from an ERP system and opens one as a PDF on
 * double-click. The constructor resolves an invoice client and a customer client from the
 * dependency container. RefreshData reads the company's account number from the database, asks the
 * customer client for that account's invoices, copies them into an in-memory table and binds it to
 * the grid sorted newest first. A double-click passes the row's invoice number to showInvoice,
 * which downloads the PDF through the invoice client, writes it to disk and opens it.
 */
using ApiClients.EconomicAPI;
using Autofac;
using CommonDTO;
using Economic.ThirdPartyModels.Models;
using Economics.Contracts.Enums;
using jalvoTra;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;

namespace jalvano
{
    internal class frmInvoices : frmStatisticsBase
    {
        private readonly IEconomicInvoiceClient economicInvoiceClient;
        private readonly IEconomicCustomerClient economicCustomerClient;
        public frmInvoices()
        {
            // Both clients come from the shared Autofac container when the form is built, before
            // OnLoad runs.
            economicInvoiceClient = IOC.diContainer.Resolve< IEconomicInvoiceClient>();
            economicCustomerClient = IOC.diContainer.Resolve<IEconomicCustomerClient>();
        }
        /// <summary>
        /// load form call
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            this.isDate = true;
            // Double-clicking a row opens that invoice's PDF through showInvoice.
            this.Grid.CellDoubleClick += Grid_CellDoubleClick;
            OnRefresh();
        }
        
        public override void OnCompanyChanged()
        {            
            // Refreshes here run with no isDate or date-range check; the invoice list does not use
            // the date picker.
            RefreshData();
        }
        
        public override void OnRefresh(ipoRefreshReason reason)
        {            
            RefreshData();
        }
        
        private async void RefreshData()
        {
            try
            {
                ShowWaitForm();
                DataTable dtEconomic;
                try
                {
                    // Joins the company to its ERP system and app records; TOP 1 limits the result
                    // to at most one row, and only AccountNumber is used below. A company without
                    // a linked system yields no rows, so the grid ends up empty.
                    dtEconomic = MDIMain.GetDataTable(@"SELECT TOP 1 c.AccountNumber, e.AppID, e.Token, a.AppSecretToken
                                                        , e.AgreementID, e.UserID, e.Password 
                                                        FROM Companies c with (nolock) 
                                                        JOIN pbxCommon.dbo.EconomicSystems e with (nolock) ON e.ID = EconomicSystemID 
                                                        JOIN pbxCommon.dbo.EconomicApps a with (nolock) ON a.ID = e.AppID 
                                                        WHERE c.Id = @companyid", "@companyid", jalvoTra.Helper.company.Id);
                }
                catch (Exception nwex)
                {
                    jalvoTra.Helper.ShowException(nwex);
                    return;
                }

                // The table is built by hand so its column names match the grid settings applied
                // after binding.
                DataSet dsInv = new DataSet();
                DataTable dt = new DataTable();
                // Only Date gets a DateTime type, so the descending sort below is chronological;
                // the other columns take the DataColumn default of string.
                DataColumn dc = new DataColumn("Date", Type.GetType("System.DateTime"));
                dt.Columns.Add(dc);
                dc = new DataColumn("InvoiceNumber");
                dt.Columns.Add(dc);
                dc = new DataColumn("Name");
                dt.Columns.Add(dc);
                dc = new DataColumn("GrossAmount");
                dt.Columns.Add(dc);
                dc = new DataColumn("Heading");
                dt.Columns.Add(dc);
                dc = new DataColumn("OtherReference");
                dt.Columns.Add(dc);
                dc = new DataColumn("TextLine1");
                dt.Columns.Add(dc);
                dc = new DataColumn("TextLine2");
                dt.Columns.Add(dc);
                dsInv.Tables.Add(dt);

                foreach (DataRow row in dtEconomic.Rows)
                {

                    // Brug ERP API        
                    CommonDTO.ResponseDTO<List<global::Economic.ThirdPartyModels.Models.EconomicInvoice>> economicCustomer = await economicCustomerClient.GetCustomerInvoice(jalvoTra.Helper.WLOperatorID, row.Field<int>("AccountNumber"), InvoiceSearch.InvoiceArchive);
                    
                    // A failed lookup adds no rows and shows no message.
                    if (economicCustomer.Success)
                    {
                        foreach (EconomicInvoice inv in economicCustomer.Data)
                        {
                            DataRow nRow = dsInv.Tables[0].NewRow();
                            nRow["Date"] = inv.Date;
                            nRow["GrossAmount"] = inv.GrossAmount;
                            nRow["InvoiceNumber"] = inv.BookedInvoiceNumber;
                            nRow["Name"] = inv.Customer.Name;
                            nRow["OtherReference"] = inv.References;
                            // With no Notes, Heading and both text lines stay DBNull.
                            if (inv.Notes != null)
                            {
                                nRow["Heading"] = inv.Notes.Heading;
                                nRow["TextLine1"] = inv.Notes.TextLine1;
                                nRow["TextLine2"] = inv.Notes.TextLine2;
                            }
                            dsInv.Tables[0].Rows.Add(nRow);
                        }
                    }
                }

                // The awaits above can outlast the form, so a disposed grid is left alone.
                if (Grid.IsDisposed) return;
                Grid.DataSource = dsInv.Tables[0].DefaultView;
                // Shows dates as day-month-year with literal hyphens.
                Grid.Columns["Date"].FormatString = "{0:dd'-'MM'-'yyyy}";
                Grid.Columns["Invoicenumber"].TextAlignment = System.Drawing.ContentAlignment.TopRight;
                Grid.Columns["GrossAmount"].TextAlignment = System.Drawing.ContentAlignment.TopRight;

                SortDescriptor descriptor = new SortDescriptor();
                descriptor.PropertyName = "Date";
                descriptor.Direction = ListSortDirection.Descending;
                // Newest invoices appear first.
                Grid.SortDescriptors.Add(descriptor);

                this.Grid.Columns["Date"].HeaderText = "Date";
                this.Grid.Columns["Invoicenumber"].HeaderText = "Invoicenumber";
                this.Grid.Columns["GrossAmount"].HeaderText = "GrossAmount";
                this.Grid.Columns["Name"].HeaderText = "Name";
                BestFitColumns(Grid);
            }
            finally
            {
                HideWaitForm();
            }   
        }

        private void Grid_CellDoubleClick(object sender, Telerik.WinControls.UI.GridViewCellEventArgs e)
        {
            // Negative row indexes are ignored, and the upper check keeps the index within the
            // grid's rows.
            if (e.RowIndex >= 0)
            {
                if (e.RowIndex<Grid.Rows.Count)
                {
                    // This cell holds the booked invoice number filled in by RefreshData.
                    var invoiceNumber = Grid.Rows[e.RowIndex].Cells["InvoiceNumber"].Value;
                    showInvoice(invoiceNumber.ToString());
                }
            }
        }
        public async void showInvoice(string InvoiceNumber)
        {
            // The PDF is saved in the user's Personal folder, e.g. invoice 1042 becomes
            // Inv1042.pdf there; FileMode.Create below overwrites an existing file of that name.
            string Filename = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Inv" + InvoiceNumber + ".pdf";         
            // int.Parse throws if the cell text is not a whole number.
            var response = await economicInvoiceClient.GetEconomicInvoicePdf(jalvoTra.Helper.WLOperatorID, int.Parse(InvoiceNumber), InvoiceSearch.InvoiceArchive);
            // An unsuccessful response ends here without a message.
            if (!response.Success) return;

            byte[] byteData = response.Data;
           
            try
            {
                FileStream oFileStream = new FileStream(Filename, FileMode.Create);
                oFileStream.Write(byteData, 0, byteData.Length);
                oFileStream.Close();
            }
            catch (Exception ex)
            {
                // A write error is shown, yet Process.Start below still runs with the same path.
                MessageBox.Show(ex.Message);
            }
            // Hands the saved path to Process.Start so the file is opened outside the application.
            Process.Start(Filename);
        }
    }
}
