/*
 * Loads invoice lines for a whitelabel operator over a date range from a REST service, shows them
 * in a grid with price totals by source, and exports them to CSV. On load the form fills the
 * operator dropdown, but only when the logged-in operator ID is 1, and presets a one-year range.
 * Picking a quarter rewrites both date pickers. Fetch Data checks the inputs, fetches, rounds
 * prices, binds the grid and fills the totals. Export reads the list kept by the last fetch. A
 * semaphore lets only one fetch run at a time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DocumentHelper.DevEx;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using BackendService.WCF.Client.Impl;
using jalvano.Invoicing.DTO;

namespace jalvano
{
	public partial class frmOCHInvoicing : jalvoTra.mdiChild
	{
		/// <summary>
		/// Holds the last fetched list; it stays null until a fetch completes, and export reads its
		/// DataSource.
		/// </summary>
		private BindingSource invoiceLineLists;
		private WCFRestClient ochInvoicingService;
		/// <summary>
		/// Maps each operator name shown in the dropdown to its ID; it is filled only when the
		/// operator ID is 1.
		/// </summary>
		private Dictionary<string, int> wlOperators;
		/// <summary>
		/// The count of 1 admits one fetch; the click handler uses Wait(0), so a second click is
		/// refused at once rather than blocking the UI thread.
		/// </summary>
		private SemaphoreSlim singleDataFetch = new SemaphoreSlim(1, 1);

		public frmOCHInvoicing()
		{
			InitializeComponent();
			ochInvoicingService = new WCFRestClient(jalvoTra.Helper.AccessToken, jalvoTra.Helper.ApiProdURL, "/api/OCHInvoicingService/v1");
		}

		/// <summary>
		/// With ID 1 this needs a dropdown selection that is a key of wlOperators, which the fetch
		/// handler checks before reading it.
		/// </summary>
		private int WLOperator
		{
			get
			{
				if (jalvoTra.Helper.WLOperatorID == 1)
				{
					return wlOperators[dropDownWLOperator.SelectedItem.Text];
				}
				else
				{
					return jalvoTra.Helper.WLOperatorID;
				}
			}
		}

		public override bool FormClosing()
		{
			HasChanges = false;
			return base.FormClosing();
		}

		private void LoadWLOperators()
		{
			if (jalvoTra.Helper.WLOperatorID == 1)
			{
				// Tombstoned rows and operator 1 itself are excluded; ToDictionary throws if two
				// operators share a name.
				wlOperators = jalvoTra.MDIMain.GetDataTable("SELECT ID, Name FROM PBXCommon.dbo.WLOperators WHERE Tombstone is null and ID <> 1")
							.AsEnumerable()
							.ToDictionary(x => x.Field<string>("Name"), y => y.Field<int>("ID"));

				foreach (var wl in wlOperators)
				{
					dropDownWLOperator.Items.Add(wl.Key);
				}
			}
			else // Login as WL, just select their own series
			{
				dropDownWLOperator.Visible = false;
				labelWLO.Visible = false;
			}
		}

		private void frmOCHInvoicing_Load(object sender, EventArgs e)
		{
			// When no debugger is attached, precision keeps its designer default of 2.
			if (Debugger.IsAttached)
			{
				localhostCheckbox.Visible = true;

                upDownPrecision.Visible = true;
                precisionLabel.Visible = true;
            }

			LoadWLOperators();

			// A span of exactly one year passes the fetch check, since from equals to.AddYears(-1)
			// rather than being earlier.
			datePickerFrom.Value = DateTime.Today.AddYears(-1);
			datePickerTo.Value = DateTime.Today;

			HasChanges = false;
		}

		private async Task<List<WLOLeasedSeriesDTO>> FetchInvoiceLines(int wlOperator, DateTime from, DateTime to)
		{
			// Dates are sent as yyyy-MM-dd, so the time of day on the pickers is dropped.
			var parameters = new List<ServiceParameter> {
				new ServiceParameter("@wlo", wlOperator.ToString()),
				new ServiceParameter("@datefrom", from.ToString("yyyy-MM-dd")),
				new ServiceParameter("@dateto", to.ToString("yyyy-MM-dd"))
			};
			return await ochInvoicingService.CallServiceListResult<WLOLeasedSeriesDTO>
				(
					"/wlOperator/@wlo/dateFrom/@datefrom/dateTo/@dateto",
					parameters
				);
		}

		/// <summary>
		/// The end is the first day of the next quarter, e.g. quarter 4 of 2024 gives 2024-10-01 to
		/// 2025-01-01; any number outside 1 to 4 falls back to quarter 1.
		/// </summary>
		private void GetQuarterInfo(int quarter, int year, out DateTime start, out DateTime end)
		{
			switch (quarter)
			{
				case 1:
					start = new DateTime(year, 1, 1);
					end = new DateTime(year, 4, 1);
					break;
				case 2:
					start = new DateTime(year, 4, 1);
					end = new DateTime(year, 7, 1);
					break;
				case 3:
					start = new DateTime(year, 7, 1);
					end = new DateTime(year, 10, 1);
					break;
				case 4:
					start = new DateTime(year, 10, 1);
					end = new DateTime(year + 1, 1, 1);
					break;
				default:
					start = new DateTime(year, 1, 1);
					end = new DateTime(year, 4, 1);
					break;
			}
		}

		private void iRadDropDownList1_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
		{
			DateTime from, to;
			// Position is zero-based, hence the +1. Chosen in May, quarter 3 starts in the future
			// and becomes July to October of the previous year.
			GetQuarterInfo(e.Position + 1, DateTime.Now.Year, out from, out to);

			//Set it to previous year if it is in the future.
			if (DateTime.Today < from)
			{
				from = from.AddYears(-1);
				to = to.AddYears(-1);
			}
			datePickerFrom.Value = from;
			datePickerTo.Value = to;

			label1.Focus(); //Hack to get csv button to show after selecting a quarter, but not have it in tab order
		}

		private async void buttonFetchData_Click(object sender, EventArgs e)
		{
			if (singleDataFetch.Wait(0)) //SHould not be possible to simultaneous datafetches!
			{
				try
				{

					if (datePickerFrom.Value >= datePickerTo.Value)
					{
						MessageBox.Show("Please select a valid time period.");
						return;
					}

					// For example, 2023-01-01 to 2024-01-02 is rejected, being one day over a
					// year.
					if (datePickerFrom.Value < datePickerTo.Value.AddYears(-1))
					{
						MessageBox.Show("Can only calculate for at most a year at a time.");
						return;
					}

					// The placeholder text "Whitelabel" counts as no choice.
					if (dropDownWLOperator.Visible && (string.IsNullOrEmpty(dropDownWLOperator.SelectedItem?.Text) || dropDownWLOperator.SelectedItem.Text == "Whitelabel"))
					{
						MessageBox.Show("Please select a valid whitelabel.");
						return;
					}

					// Grid and totals are cleared before the await so stale figures are not shown
					// while loading.
					dataGridViewLeasedLines.DataSource = null;
					dataLoadingPicture.Visible = true;

					ownPrice.Text = "0";
					importedPrice.Text = "0";
					totalPrice.Text = "0";

					var result = await FetchInvoiceLines(WLOperator, datePickerFrom.Value, datePickerTo.Value);
					int precision = Convert.ToInt32(upDownPrecision.Value);

					//The price.. will always be per row (always in terms of quantity 1!) This was an easy solution. Real pain with decimals though.
					foreach (WLOLeasedSeriesDTO line in result)
					{
						// Rounding changes the DTOs themselves before binding, so the grid, the
						// sums and the CSV all use the rounded values.
						line.IPNPrice = Math.Round(line.IPNPrice, precision);
						line.WLOPrice = Math.Round(line.WLOPrice, precision);
					}


					invoiceLineLists = new BindingSource() { DataSource = result };

					dataGridViewLeasedLines.DataSource = invoiceLineLists;
					dataGridViewLeasedLines.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;

					if (!(jalvoTra.Helper.WLOperatorID == 1)) // If not admin, don't show the IPN Price
					{
						dataGridViewLeasedLines.Columns["IPNPrice"].IsVisible = false;
						dataGridViewLeasedLines.Columns["WLOPrice"].HeaderText = "Price";
					}

					// Rows whose Source is neither "Own Series" nor "Imported" count only toward
					// the total.
					ownPrice.Text = result.Where(x => x.Source == "Own Series").Sum(x => x.WLOPrice).ToString();
					importedPrice.Text = result.Where(x => x.Source == "Imported").Sum(x => x.WLOPrice).ToString();
					totalPrice.Text = result.Sum(x => x.WLOPrice).ToString();
				}
				finally
				{
					// Runs on validation returns and on exceptions too, so the semaphore is always
					// released after a successful Wait.
					dataLoadingPicture.Visible = false;
					singleDataFetch.Release();
				}
			}
			else
			{
				MessageBox.Show("Please wait until the previous fetch data call has finished!");
			}

		}

		private void dropDownWLOperator_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
		{
			// Hack to get the csv button to show up after choosing a quarter, but also last item not being tab order
			label1.Focus();
		}

		private void buttonExportCSV_Click(object sender, EventArgs e)
		{
			// The as cast yields null until a fetch has bound a list.
			var data = invoiceLineLists?.DataSource as List<WLOLeasedSeriesDTO>;
			if (data == null)
			{
				MessageBox.Show("Please fetch some data before converting to csv!");
				return;
			}

			var savefile = new SaveFileDialog();
			savefile.Filter = "CSV File (*.csv)|*.csv";
			if (savefile.ShowDialog() == DialogResult.OK)
			{
				string filename = savefile.FileName;

				var dataTable = CreateDataTable(data, "OCHInvoicing");

				ExcelService.DataTableToCSV(dataTable, filename, false, true);
			}
		}

		/// <summary>
		/// Adds one column per public property of T, in reflection order, and copies each item's
		/// property values into a new row.
		/// </summary>
		private DataTable CreateDataTable<T>(IEnumerable<T> list, string name)
		{
			DataTable dt = new DataTable(name);
			Type type = typeof(T);
			var properties = type.GetProperties();

			foreach (var prop in properties)
				dt.Columns.Add(prop.Name);

			foreach (var item in list)
			{
				DataRow row = dt.NewRow();
				foreach (var prop in properties)
				{
					var value = type.GetProperty(prop.Name).GetValue(item, null);
					row[prop.Name] = value;
				}
				dt.Rows.Add(row);
			}
			return dt;
		}
	}
}
