/*
 * Shows a company's queue calls for a date range, fetched from a SOAP web service and bound to the
 * statistics grid. The isDate flag stays false while data loads, so OnRefresh calls that arrive
 * meanwhile do nothing.
 */
using System;
using System.Data;
using System.Windows.Forms;
using jalvoTra;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using jalvano.vStatistics;

namespace jalvano
{
	internal class frmQueueCalls : frmStatisticsBase
	{
		protected override void OnLoad(EventArgs e)
		{
			isDate = false;
			btnDateTime = RadProgram.GetAdvanceDate(btnDateName);
			// Both ends of the range start at the current UTC time.
			btnDateTime.FromDateValue = DateTime.UtcNow;
			btnDateTime.ToDateValue = DateTime.UtcNow;
			System.Net.ServicePointManager.Expect100Continue = false;
			webservice = new Service1SoapClient();
			this.RefreshData();
			isDate = true;
		}
		public override void OnRefresh(ipoRefreshReason reason)
		{
			if (isDate)
			{
				if ((!this.IsTrueDate(btnDateTime.FromDateValue)) || (!this.IsTrueDate(btnDateTime.ToDateValue)))
				{
					return;
				}
				RefreshData();
			}
		}
		public override void OnCompanyChanged()
		{
			RefreshData();
		}

		private void RefreshData()
		{
			try
			{
				if (!Helper.ShowIncomingNumbersInStatistics(Helper.company.Id))
				{
					var info = "No access. Showing incoming numbers in statistics is disabled for this company.";
					RadMessageBox.Show(Translations.Translation.GetTranslation(info), Translations.Translation.GetTranslation(this.Text), MessageBoxButtons.OK, RadMessageIcon.Error);
					return;
				}

				isDate = false;
				this.ShowWaitForm();
				// A reversed range is corrected by moving the start down to the end, so the
				// request never has From after To.
				if (btnDateTime.ToDateValue < btnDateTime.FromDateValue)
					btnDateTime.FromDateValue = btnDateTime.ToDateValue.Value;
				DataTable dt = null;
				try
				{
					dt = webservice.getQueueCalls2(Helper.company.Id, btnDateTime.FromDateValue, btnDateTime.ToDateValue.Value, Helper.loginResult.Databases[0]);

				}
				catch (Exception exc)
				{
					Helper.ShowException(exc);
					return;
				}
				Grid.DataSource = dt;
				Grid.AllowAutoSizeColumns = true;
				BestFitColumns(this.Grid);
			}
			finally
			{
				// Runs on every exit, including the access check and service errors, so refreshes
				// are enabled again.
				isDate = true;
				this.HideWaitForm();
			}
		}
	}
}
