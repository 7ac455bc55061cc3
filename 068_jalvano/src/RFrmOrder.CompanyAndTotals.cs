/*
 * Shows the chosen delivery company's details, formats discount cells in the order-line grid, and
 * recomputes the order totals. Choosing a company loads its row into selectedCompanyRow and fills
 * the address labels, and it copies the delivery address only when the order has no order date.
 * UpdateTotals sums the live rows of dtOrderlines and passes the sums to
 * CalculateTotalLeasingPrice. That method looks up a leasing rate from the setup table and writes
 * a monthly leasing price into the leasing checkbox caption. The validation helpers return message
 * text or a flag instead of throwing.
 */
using jalvoTra;
using elbeLix;
using System;
using System.Linq;
using System.Data;

namespace jalvano
{
    public partial class RFrmOrder : mdiChild
	{
		/// <summary>
		/// Shows Discount and MonthlyFeeDiscount with two decimals and adds a percent sign when the
		/// row's matching flag is set, so 12.5 with the flag shows "12.50%" and without it "12.50".
		/// </summary>
		private void gwOrder_CellFormatting(object sender, Telerik.WinControls.UI.CellFormattingEventArgs e)
		{
			// Negative row indices are not data rows, so there is nothing to format.
			if (e.RowIndex < 0) return;

			string columnName = "";
			// If the column lookup fails, columnName stays empty and neither branch below applies.
			try
			{
				if (e.ColumnIndex >= 0)
				{
					columnName = gwOrder.Columns[e.ColumnIndex].FieldName;
				}
			}
			catch { }

			if (columnName == "Discount")
			{
				if (e.CellElement.Value != null && e.CellElement.Value != DBNull.Value)
				{
					System.Data.DataRowView drv = gwOrder.Rows[e.RowIndex].DataBoundItem as DataRowView;
					// A null flag is treated as an absolute amount, the same way UpdateTotals
					// treats it.
					if (drv != null && !drv.Row.IsNull("isPercentageDiscount") && (bool)drv.Row["isPercentageDiscount"] )
					{
						e.CellElement.Text = double.Parse(e.CellElement.Value.ToString()).ToString("N2") + "%";
					}
					else
					{
						e.CellElement.Text = double.Parse(e.CellElement.Value.ToString()).ToString("N2");
					}
				}
			}

            if (columnName == "MonthlyFeeDiscount")
            {
                if (e.CellElement.Value != null && e.CellElement.Value != DBNull.Value)
                {
                    System.Data.DataRowView drv = gwOrder.Rows[e.RowIndex].DataBoundItem as DataRowView;
                    if (drv != null && !drv.Row.IsNull("isPercentageMonthlyFeeDiscount") && (bool)drv.Row["isPercentageMonthlyFeeDiscount"] )
                    {
                        e.CellElement.Text = double.Parse(e.CellElement.Value.ToString()).ToString("N2") + "%";
                    }
                    else
                    {
                        e.CellElement.Text = double.Parse(e.CellElement.Value.ToString()).ToString("N2");
                    }
                }
            }
        }

        private void rCmbCompany_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (rCmbCompany.SelectedItem == null)
				return;

			// selectedCompanyRow is form state that outlives this handler. An unknown id throws in
			// GetCompanyRow because the table has no row.
			selectedCompanyRow = GetCompanyRow(((Company)rCmbCompany.SelectedItem).Id);
			String country = Helper.GetText(selectedCompanyRow, "Country");
			// A blank country falls back to "Danmark" only for the label. The row itself is not
			// changed.
			if (String.IsNullOrWhiteSpace(country))
			{
				country = "Danmark";
			}
			lblContact.Text = (Helper.GetText(selectedCompanyRow, "ContactPerson"));
			lblAddressLine.Text = Helper.GetText(selectedCompanyRow, "Street") + " " + Helper.GetText(selectedCompanyRow, "HouseNumber");
			lblPostalCode.Text = Helper.GetText(selectedCompanyRow, "PostalCode") + " "
				+ Helper.GetText(selectedCompanyRow, "DistrictName") + ", " + country;
			lblPhone.Text = Helper.GetText(selectedCompanyRow, "Phone");
			lblEmail.Text = Helper.GetText(selectedCompanyRow, "Email");

			// The company address is copied into the delivery fields only for an unsaved order or
			// one without an order date, so an existing order keeps its address.
			if (rowOrder == null || rowOrder.Field<DateTime?>("Orderdate") == null)
			{
				GetDeliveryAddressFromCompany();
			}
		}

		/// <summary>
		/// columnName is the label shown in the message and name is the field to edit. A label not
		/// listed leaves name empty.
		/// </summary>
		private string ValidateCompanyRowMessage(int counts,string columnName)
		{
			string name = "";
			switch (columnName)
			{
				case "Contact Person":
					name = "Contact";
					break;
				case "Address":
					name = "Street Name";
					break;
				case "Email":
					name = "Email";
					break;
			}
			return string.Format("{0} is too long. It may not be longer than {1} characters. This can be changed under Delivery Company in {2} field.", columnName, counts, name);
		}
		/// <summary>
		/// Fields are checked in order and only the first failure is reported; an empty string
		/// means no row or no failure. The address limit applies to street, a space and the house
		/// number together, so a 495-character street with a 5-character number gives 501 and
		/// fails.
		/// </summary>
		private string ValidateCompanyRow(DataRow dataRow)
		{

			if (dataRow == null) return string.Empty;

			if (Helper.GetText(dataRow, "ContactPerson").Count() > 50)
			{
				return ValidateCompanyRowMessage(50, "Contact Person");
			}
			if ((Helper.GetText(dataRow, "Street") + " " + Helper.GetText(dataRow, "HouseNumber")).Count() > 500)
			{
				return ValidateCompanyRowMessage(500, "Address");
			}
			if (Helper.GetText(dataRow, "Email").Count() > 100)
			{
				return ValidateCompanyRowMessage(100, "Email");
			}

			return "";
		}
		/// <summary>
		/// Returns false when the postal code is in the Danish list and true when it is not. The
		/// list is fetched synchronously on every call.
		/// </summary>
		private bool ValidateZipCode(string DeliveryPostalcode)
		{
			var zipCodes = AsyncHelper.RunSync(() => countryAddressClient.GetDanishZipCodes());
			
			if (zipCodes.Contains(DeliveryPostalcode)) return false;

			return true;
		}

		private DataRow GetCompanyRow(int companyid)
		{
			DataTable dt = MDIMain.GetDataTable("select * from companies with (nolock) where Id = @companyId", "@companyId", companyid);

			return dt.Rows[0];
		}


		public override string PositionKey
		{
			get { return "Order"; }
		}

		/// <summary>
		/// Each live line adds quantity times price less its discount. For quantity 2 and price
		/// 100, a discount of 10 gives 180 when it is a percentage and 190 when it is an amount.
		/// Monthly fees follow the same rule with their own discount and flag.
		/// </summary>
		public void UpdateTotals()
		{
			double monthlyTotal = 0, productTotal = 0;
			foreach (DataRow row in dtOrderlines.Rows)
			{
				// Deleted rows stay in the table until changes are accepted, and reading their
				// current values would throw.
				if (row.RowState == DataRowState.Deleted)
					continue;
				double quantity = Convert.ToDouble(row["Quantity"]);
				double monthlyFee = row.IsNull("MonthlyFee") ? 0 : Convert.ToDouble(row["MonthlyFee"]);
				double price = row.IsNull("Price") ? 0 : Convert.ToDouble(row["Price"]);

				double discount = 0;
				double monthlyFeeDiscount = 0;
				bool isPercentageDiscount = false;
				bool isPercentageMonthlyFeeDiscount = false;
				if (!row.IsNull("Discount")) {
					discount = Convert.ToDouble(row["Discount"]);
				}
				if (!row.IsNull("MonthlyFeeDiscount")) {
					monthlyFeeDiscount = Convert.ToDouble(row["MonthlyFeeDiscount"]);
				}
				if (!row.IsNull("isPercentageDiscount")) {
					isPercentageDiscount = (bool)row["isPercentageDiscount"];
				}
				if (!row.IsNull("isPercentageMonthlyFeeDiscount")) {
					isPercentageMonthlyFeeDiscount = (bool)row["isPercentageMonthlyFeeDiscount"];
				} 

                if (isPercentageMonthlyFeeDiscount == true)
                {
                    monthlyTotal += quantity * monthlyFee - ((quantity * monthlyFee) * monthlyFeeDiscount / 100);
                } 
				else 
				{
                    monthlyTotal += quantity * monthlyFee - monthlyFeeDiscount;
                }

                if (isPercentageDiscount == true)
				{
					productTotal += quantity * price - ((quantity * price) * discount / 100);
				} 
				else 
				{
					productTotal += quantity * price - discount;
				}


            }

			// The leasing price uses the summed monthly total, computed before the contract
			// override below replaces it.
			CalculateTotalLeasingPrice(productTotal, monthlyTotal);

			if (isContract == true)
			{
				// For contracts, the displayed monthly total is the parsed contract operating
				// expenditure text, not the sum of the lines.
				monthlyTotal = double.Parse(radContractOperatingExpenditure.Text);
			}

			txtProductTotal.Text = productTotal.ToString("N2");
			txtMonthlyTotal.Text = monthlyTotal.ToString("N2");
		}

		private void CalculateTotalLeasingPrice(double producttotal, double monthlytotal)
		{
			if (chkLeasing.Checked)
			{
				if (rddlLeasingDuration.SelectedItem != null)
				{
					// The duration in months is read from the text of the selected item.
					int duration = Convert.ToInt16(rddlLeasingDuration.SelectedItem.Text);

					int salesmanID;
                    int customerID;
					// The selected salesman's company decides the leasing setup. If there is no
					// salesman id, or no matching employee, the logged-in user's employee row is
					// used.
					GetSalesmanInformation(rCmbSalesMan, out salesmanID, out customerID);

					DataRow leasingCurrent = null;
					if (salesmanID != 0)
					{
						DataTable salesmanDt = MDIMain.GetDataTable("SELECT e.* FROM Employees e with (nolock) WHERE e.[ID] = @salesmanId",
							"@salesmanId", salesmanID);
						if (salesmanDt.Rows.Count > 0)
						{
							leasingCurrent = salesmanDt.Rows[0];
						}
					}

					if (leasingCurrent == null)
					{
						DataTable currentUserDt = MDIMain.GetDataTable("SELECT e.* FROM Employees e with (nolock) WHERE e.[ID] = @userId",
							"@userId", Helper.loginResult.UserLogin.ID);
						leasingCurrent = currentUserDt.Rows[0];
					}

					int companyId = Helper.GetInt(leasingCurrent, "Company");

					DataTable companyDt = MDIMain.GetDataTable("SELECT c.* FROM Companies c with (nolock) WHERE c.[ID] = @companyId", "@companyId", companyId);
					DataRow companyRow = companyDt.Rows[0];

					// Setup rows are keyed by company and WLOperatorID. When no row matches, the
					// row with a null Company for the same operator serves as the default.
					int wloperatorId = Helper.GetInt(companyRow, "WLOperatorID");
					string setupSqlQuery = $@"SELECT s.[Leasing36] FROM [jalvoTraSetup] s with (nolock) WHERE s.[Company] = @companyId AND s.WLOperatorID = @wloperatorId";
					DataTable setupDataTable = MDIMain.GetDataTable(setupSqlQuery, "@companyId", "@wloperatorId", companyId, wloperatorId);

					DataRow setupDataRow = null;
					if (setupDataTable.Rows.Count > 0)
					{
						setupDataRow = setupDataTable.Rows[0];
					}

					if (setupDataRow == null)
					{
						string sqlForMissingSetup = $@"SELECT s.[Leasing36] FROM [jalvoTraSetup] s with (nolock) WHERE s.[Company] IS NULL AND s.WLOperatorID = @wloperatorId";
						setupDataTable = MDIMain.GetDataTable(sqlForMissingSetup, "@wloperatorId", wloperatorId);
						setupDataRow = setupDataTable.Rows[0];
					}

					decimal leasing = Helper.GetDecimal(setupDataRow, "Leasing36");

					// Leasing36 is a percentage that is scaled from the chosen duration to 36. For
					// a product total of 10000, a rate of 3 and 24 months: 10000 × 0.03 / 24 × 36
					// = 450, and a monthly total of 200 brings it to 650 DKK per month.
					double leasingTotal = producttotal * ((double)leasing / 100) / duration * 36 + monthlytotal;
					chkLeasing.Text = Translations.Translation.GetTranslation("Leasing") + " (" + leasingTotal.ToString("N2") + " DKK/" + Translations.Translation.GetTranslation("Month") + ")";
				}
				else {
					chkLeasing.Text = Translations.Translation.GetTranslation("Leasing");
				}
			}
			else
			{
				chkLeasing.Text = Translations.Translation.GetTranslation("Leasing");
			}
		}
		
		/// <summary>
		/// Rewrites each Quantity as a decimal by way of double. Rows whose value cannot be
		/// converted keep their old value because the exception is swallowed.
		/// </summary>
		private void FixQuantityValues(DataTable dt)
		{
			foreach (DataRow row in dt.Rows)
			{
				try
				{
					double quantityValue = Convert.ToDouble(row["Quantity"]);
					row["Quantity"] = (decimal)quantityValue;

				}
				catch (Exception)
				{
				}
			}
		}
	}
}
