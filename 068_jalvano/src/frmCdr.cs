/*
 * Loads call detail records for the current company and the chosen date range into the grid,
 * optionally limited to answered calls and with prices. OnLoad sets up the date control and the
 * Answered and ShowPrice toggles, then starts a refresh. OnRefresh, the toggle commands and
 * company changes all end in RefreshData, which fetches the records through GetDataSource, then
 * filters, binds and formats them. The shared isDate flag is false during setup and while a load
 * runs, so OnRefresh does nothing in that time.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using ApiClients;
using jalvoTra;
using Telerik.WinControls.UI;
using Translations;
using TranslationsWinForm;
using WebOrderModel;


using System.Net;

namespace jalvano
{
    internal class frmCdr : frmStatisticsBase
    {
        protected override void OnLoad(EventArgs e)
        {
            //Form Startup
            isDate = false;
            // isDate was just cleared, so any OnRefresh call that arrives while these controls are
            // being set up loads nothing.
            btnDateTime = this.RadProgram.GetAdvanceDate(btnDateName);
            btnDateTime.FromDateValue = DateTime.UtcNow;
            btnDateTime.ToDateValue = DateTime.UtcNow;
            togBtnAnswered = (RadToggleButtonElement)this.RadProgram.GetRadItem("Answered");
            togBtnShowPrice = (RadToggleButtonElement)this.RadProgram.GetRadItem("ShowPrice"); 

            togBtnAnswered.AutoSize = false;
            togBtnShowPrice.AutoSize = false;
            togBtnAnswered.Size = new System.Drawing.Size(109, 71);
            togBtnShowPrice.Size = new System.Drawing.Size(109, 71);

            // Turns off the HTTP "Expect: 100-continue" handshake for the whole process, so
            // request bodies are sent at once instead of after an interim 100 response.
            System.Net.ServicePointManager.Expect100Continue = false;
            webservice = new vStatistics.Service1SoapClient();
            // The role is "Admin" only for employees who have the AdminForIPManager function;
            // everyone else gets "User".
            Role = !Helper.ValidateEmployeeFunction(EmployeeFunctions.AdminForIPManager) ? "User" : "Admin";
            this.togBtnAnswered.IsChecked = true;
            isDate = true;

            // OnCompanyChanged reloads only after this flag is set, so a company change before
            // OnLoad has finished does nothing.
            this.IsRibbonButtonsCreated = true;

            this.OnRefresh();

            this.TranslateNow();
        }
        
        public override async void OnCompanyChanged()
        {
            if (IsRibbonButtonsCreated)
            {
                await this.RefreshData();
            }
        }

        public override bool OnCommand(MyjalvoTraRibbon command)
        {
            // Only the Answered and ShowPrice commands start a load, and RunSync blocks the caller
            // until RefreshData has finished. Every command, known or not, returns true.
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            string TName = command.Name.Trim();
            switch (TName)
            {
                case "Answered":
                case "ShowPrice":
                    jalvoTra.AsyncHelper.RunSync(() => this.RefreshData());
                    break;
                default:
                    break;
            }
            return true;
        }

        public override async void OnRefresh(ipoRefreshReason reason)
        {
            // Both ends of the range must pass IsTrueDate; if either fails, the refresh is dropped
            // and the grid keeps its current rows.
            if (isDate)
            {
                //Check the isTrueDate values
                if (!IsTrueDate(btnDateTime.FromDateValue) ||
                    !IsTrueDate(btnDateTime.ToDateValue.Value))
                    return;

                await this.RefreshData();
            }
        }

        private async Task RefreshData()
        {
            try
            {


                ShowWaitForm();
                isDate = false;
                //From date halko daha büyükse.
                if (btnDateTime.ToDateValue.Value < btnDateTime.FromDateValue)
                {
                    // A reversed range is repaired by moving From down to To. For example, From on
                    // the 10th and To on the 8th both become the 8th before the query.
                    btnDateTime.AdvanceDateTimeElement.FromDateValue = btnDateTime.AdvanceDateTimeElement.ToDateValue.Value;
                }

                try
                {
                    dsCDR = await GetDataSource();
                }
                catch (Exception ex)
                {
                    // A failed fetch is shown to the user and the method returns early. The
                    // finally block still restores isDate and hides the wait form.
                    jalvoTra.Helper.ShowException(ex);
                    return;
                }



                if (dsCDR == null)
                {
                    Grid.DataSource = null;
                    return;
                }

                var cdrtable = dsCDR.Tables["CDR"].DefaultView;

                if (!string.IsNullOrEmpty(RadMain.Instance.SearchText))
                {
                    // Keeps only rows whose From or To starts with the search text.
                    // EscapeLikeValue makes any wildcards and quotes in that text match literally.
                    cdrtable.RowFilter = string.Format("From Like '{0}%' Or To Like '{0}%'", EscapeLikeValue(RadMain.Instance.SearchText));
                }


                Grid.DataSource = cdrtable;

                //Hide Columns
                HideColumn("EndTime");
                HideColumn("InvoiceCompanyID");
                // Price is shown only while ShowPrice is on, and its alignment and two-decimal
                // format are set only then.
                if (!togBtnShowPrice.IsChecked)
                {
                    HideColumn("Price");
                }
                else
                {
                    ShowColumn("Price");
                }
                Grid.Columns["StartTime"].FormatString = "{0:dd-MM-yyyy HH:mm:ss}";
                if (togBtnShowPrice.IsChecked)
                {
                    Grid.Columns["Price"].TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
                    Grid.Columns["Price"].FormatString = "{0:N2}";
                }
                Grid.AllowAutoSizeColumns = true;
                BestFitColumns(this.Grid);
            }
            finally
            {
                TranslateNow();
                isDate = true;
                HideWaitForm();
            }
        }

        /// <summary>
        /// Escapes text for a DataView LIKE pattern: *, %, [ and ] are wrapped in brackets so they
        /// match literally, and a single quote is doubled so it cannot end the string. For example,
        /// 50%'x becomes 50[%]''x.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            var escaped = new System.Text.StringBuilder();
            foreach (char c in value)
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                    escaped.Append('[').Append(c).Append(']');
                else if (c == '\'')
                    escaped.Append("''");
                else
                    escaped.Append(c);
            }
            return escaped.ToString();
        }


        private async Task<System.Data.DataSet> GetDataSource()
        {
            // Sends the Answered state as the string "True" or "False". A null response becomes
            // null; anything else becomes a DataSet with a table named "CDR", the name RefreshData
            // reads.
            var response = await client.GetCDR(
                jalvoTra.Helper.company.Id,
                btnDateTime.FromDateValue,
                btnDateTime.ToDateValue.Value,
                RadMain.Instance.SearchText,
                togBtnAnswered.IsChecked.ToString(),
                togBtnShowPrice.IsChecked);

            if (response == null)
            {
                return null;
            }

            return response
                .ToDataSet("CDR", true);
        }
    }
}
