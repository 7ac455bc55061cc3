/*
 * Loads DND time records for the current company and date range from the statistics client and
 * shows them in the grid as a "CDR" table. OnLoad sets both dates to the current UTC time, enables
 * the isDate flag and asks for the first refresh. RefreshData clears the flag while it awaits and
 * restores it in finally, so OnRefresh calls arriving meanwhile return at once. OnCompanyChanged
 * calls RefreshData directly, without the flag or date checks.
 */
using CommonDTO;
using jalvoTra;
using Statistics.Contracts.DTOs;
using System;
using System.Threading.Tasks;

namespace jalvano
{
    internal class frmDNDPause : frmStatisticsBase
    {
        /// <summary>
        /// load form call
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            isDate = false;
            base.OnLoad(e);
            this.btnDateTime = this.RadProgram.GetAdvanceDate(btnDateName);
            this.btnDateTime.FromDateValue = DateTime.UtcNow;
            this.btnDateTime.ToDateValue = DateTime.UtcNow;
            isDate = true;
            // Comes after isDate is set true, since OnRefresh(reason) returns early while it is
            // false.
            OnRefresh();
            this.TranslateNow();
        }
        
        public override async void OnCompanyChanged()
        {
            await RefreshData();
        }

        public override async void OnRefresh(ipoRefreshReason reason)
        {
            if (!isDate)
                return;

            if (!IsTrueDate(btnDateTime.FromDateValue) || !IsTrueDate(btnDateTime.ToDateValue)) return;

            await RefreshData();
        }

        private async Task RefreshData()
        {
            try
            {
                ShowWaitForm();
                isDate = false;

                // From is clamped down to To when the range is reversed, so the client never gets
                // a reversed range.
                if (this.btnDateTime.ToDateValue < this.btnDateTime.FromDateValue)
                    this.btnDateTime.FromDateValue = this.btnDateTime.ToDateValue.Value;

                try
                {
                    dsCDR = await GetDataSource();
                }
                catch (Exception ex)
                {
                    jalvoTra.Helper.ShowException(ex);
                    // On a client error the grid keeps its previous data, and the finally block
                    // still restores isDate.
                    return;
                }

                // GetDataSource returns null when the client gives no response, which leaves the
                // grid unchanged.
                if (dsCDR != null && dsCDR.Tables["CDR"] != null)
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

        private async Task<System.Data.DataSet> GetDataSource()
        {
            var response = await client.FindDNDTime(jalvoTra.Helper.company.Id, this.btnDateTime.FromDateValue, this.btnDateTime.ToDateValue.Value);

            if (response == null)
            {
                return null;
            }

            // Names the table "CDR", the name RefreshData looks up.
            return response.ToDataSet("CDR", true);
        }
    }
}
