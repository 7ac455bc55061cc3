/*
 * Lists a company's unpaid invoices in the statistics grid and opens an invoice's PDF on double
 * click. RefreshData reads the company's account number with a database query, asks the injected
 * invoice client for unpaid invoices, copies them into a locally built DataTable and binds it to
 * the grid. Refreshes and company changes both rerun it. showInvoice downloads the booked invoice
 * PDF through the same client, writes it to the user's Personal folder and passes the path to
 * Process.Start.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using jalvoTra;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using ApiClients.EconomicAPI;
using CommonDTO;
using Economics.Contracts.Enums;
using Autofac;

namespace jalvano
{
	internal class frmOpenInvoices : frmStatisticsBase
	{
		/// <summary>
		/// Resolved from the Autofac container at construction and shared by the list and PDF
		/// calls.
		/// </summary>
		private readonly IEconomicInvoiceClient economicInvoiceClient;

		public frmOpenInvoices()
		{
			this.economicInvoiceClient = IOC.diContainer.Resolve<IEconomicInvoiceClient>();
		}
		protected override void OnLoad(EventArgs e)
		{
			isDate = true;
			this.Grid.CellDoubleClick += Grid_CellDoubleClick;

			OnRefresh();
		}
		public override void OnCompanyChanged()
		{
			this.RefreshData();
		}
		public override void OnRefresh(ipoRefreshReason reason)
		{
			this.RefreshData();
		}
		/// <summary>
		/// Because this is async void, callers cannot await it. The try/finally keeps the wait form
		/// shown until the awaited client call has finished or thrown.
		/// </summary>
		private async void RefreshData()
		{
			try
			{
				this.ShowWaitForm();
				// TOP 1 limits the result to at most one row, so the loop below calls the client
				// at most once. With no matching row, the grid is bound to an empty table.
				DataTable dtEconomic = MDIMain.GetDataTable($@"SELECT TOP 1 c.AccountNumber, e.AppID, e.Token, a.AppSecretToken
                                                              , e.AgreementID, e.UserID, e.Password 
                                                              FROM Companies c with (nolock) 
                                                              JOIN pbxCommon.dbo.EconomicSystems e with (nolock) ON e.ID = EconomicSystemID 
                                                              JOIN pbxCommon.dbo.EconomicApps a with (nolock) ON a.ID = e.AppID 
                                                              WHERE c.Id = @companyid", "@companyid", Helper.company.Id);

				DataSet dsInv = new DataSet();
				DataTable dt = new DataTable();
				DataColumn dc;
				// Only Date and Duedate are typed as DateTime. The other columns default to
				// string.
				dc = new DataColumn("Date", Type.GetType("System.DateTime"));
				dt.Columns.Add(dc);
				dc = new DataColumn("InvoiceNumber");
				dt.Columns.Add(dc);
				dc = new DataColumn("Name");
				dt.Columns.Add(dc);
				dc = new DataColumn("Amount");
				dt.Columns.Add(dc);
				dc = new DataColumn("Remainder");
				dt.Columns.Add(dc);
				dc = new DataColumn("Duedate", Type.GetType("System.DateTime"));
				dt.Columns.Add(dc);
				dc = new DataColumn("Text");
				dt.Columns.Add(dc);
				dc = new DataColumn("EntryType");
				dt.Columns.Add(dc);
				dsInv.Tables.Add(dt);
				foreach (DataRow row in dtEconomic.Rows)
				{
					// A failed response shows its message and returns before binding, which leaves
					// the grid's previous data in place.
					var economicCustomer = await this.economicInvoiceClient.GetUnpaidInvoice(Helper.WLOperatorID, row.Field<int>("AccountNumber"));
					if (!economicCustomer.Success)
					{
						MessageBox.Show(economicCustomer.Message);
						return;
					}

					foreach (var inv in economicCustomer.Data)
					{
						DataRow nRow = dsInv.Tables[0].NewRow();
						nRow["Date"] = inv.Date;
						nRow["Amount"] = inv.GrossAmount;
						nRow["Remainder"] = inv.Remainder;
						nRow["DueDate"] = inv.DueDate;
						nRow["InvoiceNumber"] = inv.BookedInvoiceNumber;
						nRow["Name"] = inv.Customer.Name;
						// When Notes is null, the Text column stays DBNull.
						if (inv.Notes != null)
						{
							nRow["Text"] = inv.Notes.Heading;
						}
						dsInv.Tables[0].Rows.Add(nRow);
					}

				}
				Grid.DataSource = dsInv.Tables[0].DefaultView;
				// Shows day, month and year joined by hyphens. The quoted hyphens are taken
				// literally.
				Grid.Columns["Date"].FormatString = "{0:dd'-'MM'-'yyyy}";
				Grid.Columns["InvoiceNumber"].TextAlignment = ContentAlignment.TopRight;
				Grid.Columns["Amount"].TextAlignment = ContentAlignment.TopRight;
				Grid.Columns["Remainder"].TextAlignment = ContentAlignment.TopRight;

				Grid.Columns["DueDate"].FormatString = "{0:dd'-'MM'-'yyyy}";
				SortDescriptor descrp = new SortDescriptor();
				descrp.PropertyName = "Date";
				descrp.Direction = ListSortDirection.Ascending;


				Grid.Columns["Date"].HeaderText = "Date";
				Grid.Columns["Invoicenumber"].HeaderText = "Invoicenumber";
				Grid.Columns["Amount"].HeaderText = "Amount";
				Grid.Columns["Remainder"].HeaderText = "Remainder";
				Grid.Columns["DueDate"].HeaderText = "DueDate";
				Grid.Columns["Name"].HeaderText = "Name";
			}
			finally
			{

				this.HideWaitForm();
			}



		}
		private void Grid_CellDoubleClick(object sender, GridViewCellEventArgs e)
		{

			// Negative row indexes are ignored, so only data rows open an invoice.
			if (e.RowIndex < 0)
				return;
			var text = Grid.Rows[e.RowIndex].Cells["EntryType"].Value.ToString();
			if (text == "Reminder")
			{
				var val = "Reminders can not be opened from this overview";
				RadMessageBox.Show(Translations.Translation.GetTranslation(val), Translations.Translation.GetTranslation("Function keys"), MessageBoxButtons.OK, RadMessageIcon.Error);
				return;
			}

			// The cell must hold an integer, because showInvoice parses it with int.Parse, which
			// throws otherwise.
			var InvoiceNumber = Grid.Rows[e.RowIndex].Cells["InvoiceNumber"].Value.ToString();
			showInvoice(InvoiceNumber);
		}

		public async void showInvoice(string InvoiceNumber)
		{
			// For invoice number 123 the file becomes Inv123.pdf in the user's Personal folder.
			// FileMode.Create overwrites an existing file of that name.
			string Filename = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\" + "Inv" + InvoiceNumber + ".pdf";

			var response = await this.economicInvoiceClient.GetEconomicInvoicePdf(Helper.WLOperatorID, int.Parse(InvoiceNumber), InvoiceSearch.BookedInvoice);
			// A failed response ends the method silently, with no file written and nothing opened.
			if (!response.Success)
			{
				return;
			}
			byte[] byteData = response.Data;


			System.IO.FileStream oFileStream;
			try
			{
				oFileStream = new System.IO.FileStream(Filename, System.IO.FileMode.Create);
				oFileStream.Write(byteData, 0, byteData.Length);
				oFileStream.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			System.Diagnostics.Process.Start(Filename);
		}

	}
}
