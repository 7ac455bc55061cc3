/*
 * Lets the user pick one of five CDR reports and a date range, then fetches that report from a
 * SOAP web service and shows its "CDR" table in the grid. OnLoad builds the report dropdown in
 * place of the ribbon's ReportCombo item and selects an entry, and that selection runs the first
 * RefreshData through the change handler. The isDate flag is shared state: it is false during load
 * and while a refresh runs, so OnRefresh skips then, and RefreshData's finally block always sets
 * it back to true.
 */
using jalvoTra;
using Statistics.Contracts;
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Data;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;

namespace jalvano
{
    internal class frmCdrReports : frmStatisticsBase
    {
        protected override void OnLoad(EventArgs e)
        {
            // OnRefresh only refreshes while isDate is true, so any refresh request during the
            // setup below is skipped.
            isDate = false;
            this.btnDateTime = this.RadProgram.GetAdvanceDate(btnDateName);
            this.btnDateTime.FromDateValue = DateTime.UtcNow;
            this.btnDateTime.ToDateValue = DateTime.UtcNow;
            this.StatusStripItems();
            // The parent panel of the ReportCombo item is emptied so the dropdown built below
            // takes the place of whatever it held.
            Telerik.WinControls.Layouts.StackLayoutPanel cCageKeyCombo = (Telerik.WinControls.Layouts.StackLayoutPanel)this.RadProgram.GetRadItem("ReportCombo").Parent;
            cCageKeyCombo.Children.Clear();
            rDrpCDRReports = new Telerik.WinControls.UI.RadDropDownListElement();
            rDrpCDRReports.Items.Clear();
            rDrpCDRReports.Items.Add("Concurrent Calls");
            rDrpCDRReports.Items.Add("Number of Calls");
            rDrpCDRReports.Items.Add("Call Duration");
            rDrpCDRReports.Items.Add("Total Agent Data");
            rDrpCDRReports.Items.Add("Inbound calls");
            rDrpCDRReports.AutoSize = false;
            rDrpCDRReports.Size = new Size(140, 20);
            cCageKeyCombo.Children.Add(rDrpCDRReports);
            // Stops the .NET HTTP stack from sending an Expect: 100-continue header; the setting
            // is process-wide and is made before the service client is created.
            System.Net.ServicePointManager.Expect100Continue = false;
            this.webservice = new vStatistics.Service1SoapClient();
            this.rDrpCDRReports.SelectedIndexChanged += new PositionChangedEventHandler(this.rDrpCDRReports_SelectedIndexChanged);
            // Set after the handler is attached so it fires RefreshData at once; index 2 is "Call
            // Duration", sent to the service as report 3.
            rDrpCDRReports.SelectedIndex = 2;
            this.isDate = true;
            // Until this is set, TranslateNow and OnCompanyChanged do nothing.
            this.IsRibbonButtonsCreated = true;
        }
        private void rDrpCDRReports_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            RefreshData();
        }
        
        #region form event

        /// <summary>
        /// udfoerer oversaettelsen af form
        /// </summary>
        public override void TranslateNow()
        {
            if (this.IsRibbonButtonsCreated)
            {
                
                this.TranslateRadDropDownListElement(this.rDrpCDRReports);
            }
        }

        private void StatusStripItems()
        {
        }

        private void RefreshData()
        {
            try
            {
                // An invalid date returns here, yet the finally block still runs, sets isDate back
                // to true and hides the wait form.
                if (!IsTrueDate(btnDateTime.FromDateValue) || !IsTrueDate(btnDateTime.ToDateValue)) return;
                ShowWaitForm();

                isDate = false;
                // A To date earlier than From pulls From down to it, e.g. From day 10 and To day 5
                // become day 5 and day 5.
                if (this.btnDateTime.ToDateValue < this.btnDateTime.FromDateValue)
                    this.btnDateTime.FromDateValue = this.btnDateTime.ToDateValue.Value;

                try
                {
                    // The service takes a 1-based report number, so SelectedIndex 0 ("Concurrent
                    // Calls") sends 1 and 4 ("Inbound calls") sends 5; only the first database of
                    // the login result is passed.
                    this.dsCDR = this.webservice.getCDRReport2(jalvoTra.Helper.company.Id, btnDateTime.FromDateValue, btnDateTime.ToDateValue.Value, rDrpCDRReports.SelectedIndex + 1, this.passWeb, jalvoTra.Helper.loginResult.Databases[0]);
                }
                catch (Exception nwex)
                {
                    // On a service error the grid keeps its previous data.
                    jalvoTra.Helper.ShowException(nwex);
                    return;
                }

                if (dsCDR.Tables["CDR"] != null)
                {
                    this.Grid.DataSource = dsCDR.Tables["CDR"].DefaultView;
                    Grid.AllowAutoSizeColumns = true;
                    BestFitColumns(Grid);
                }

            }
            finally
            {
                isDate = true;
                HideWaitForm();
            }
        }

        /// <summary>
        ///  skal overrides og anvendes der hvor koden skal køre hver gang der skiftes CompanyId
        /// </summary>
        public override void OnCompanyChanged()
        {
            if (this.IsRibbonButtonsCreated)
            {
                RefreshData();
            }
        }
        #endregion


        /// <summary>
        /// //A datarefresh is made
        /// </summary>
        public override void OnRefresh(ipoRefreshReason reason)
        {
            if (isDate) RefreshData();
        }
    }
}
