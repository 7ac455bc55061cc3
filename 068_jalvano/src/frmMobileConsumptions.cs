/*
 * Shows one mobile number's consumption lines for a date range in a read-only grid, fetched
 * through the statistics API client. The number comes from a dropdown in the ribbon. OnRefresh
 * rebinds that dropdown to the program's combo source when IsCompanyChanged is set, reads its
 * selection into mobileNumber, then starts RefreshData. RefreshData gets a DataSet with a "CDR"
 * table from GetDataSource, binds it and formats its columns while a wait form is shown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Threading.Tasks;
using Telerik.WinControls.Data;
using WebOrderModel;
using jalvoTra;
using System.Data;
using Telerik.WinControls.UI;
using Autofac;
using ApiClients.StatisticsAPI;
using ApiClients.StatisticsAPI.Interfaces;
using CommonDTO;
using WPFDialogs.Interfaces;

namespace jalvano
{
    internal class frmMobileConsumptions : frmStatisticsBase
    {
        private readonly IMobileConsumptionClient consumptionClient;
        private readonly IDialogHandler dialogHandler;

        /// <summary>
        /// Stays empty until a dropdown value is read; while empty, GetDataSource returns null and
        /// the grid is left as it is.
        /// </summary>
        private string mobileNumber = string.Empty;
        /// <summary>
        /// Starts true so the first OnRefresh binds the dropdown; OnCompanyChanged sets it again.
        /// </summary>
        bool IsCompanyChanged = true;

        public frmMobileConsumptions() : base()
        {
            this.consumptionClient = IOC.diContainer.Resolve<IMobileConsumptionClient>();
            this.dialogHandler = IOC.diContainer.Resolve<IDialogHandler>();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Both ends of the range start at the same current UTC moment.
            btnDateTime = RadProgram.GetAdvanceDate(btnDateName);
            btnDateTime.FromDateValue = DateTime.UtcNow;
            btnDateTime.ToDateValue = DateTime.UtcNow;

            base.OnRefresh();

            RadProgram.MdiChild.RadGrid.ReadOnly = true;
        }

        /// <summary>
        /// async void, so callers do not wait for it; exceptions from GetDataSource are shown here
        /// instead of propagating. The finally block restores isDate and hides the wait form on
        /// every exit, including the early returns when no data comes back.
        /// </summary>
        async void RefreshData()
        {
            try
            {
                ShowWaitForm();

                // Cleared for the duration of the load; the finally block sets it back to true
                // whatever the outcome.
                isDate = false;


                GroupDescriptor descriptor = new GroupDescriptor();
                descriptor.GroupNames.Add("InvoiceText", ListSortDirection.Ascending);

                try
                {
                    dsCDR = await GetDataSource();

                    // A null result means no number is selected or the API errors were already
                    // shown, so nothing is rebound.
                    if (dsCDR == null) return;
                }
                catch (Exception xEx)
                {
                    jalvoTra.Helper.ShowException(xEx);
                    return;
                }

                Grid.DataSource = dsCDR.Tables["CDR"].DefaultView;
                Grid.Columns["Duration"].IsVisible = false;
                Grid.Columns["ServiceCodeId"].IsVisible = false;
                Grid.Columns["Usage"].TextAlignment = ContentAlignment.MiddleRight;
                if (dsCDR.Tables["CDR"].Columns.Contains("InvoiceAmount"))
                {
                    // InvoiceAmount is hidden when Mobile is set and Service starts with
                    // "Fastnet"; otherwise it is right-aligned with two decimals, e.g. 1234.5
                    // shows as 1,234.50 with the current culture's separators.
                    if (!string.IsNullOrEmpty(Mobile) & Service.StartsWith("Fastnet"))
                    {
                        Grid.Columns["InvoiceAmount"].IsVisible = false;
                    }
                    else
                    {
                        Grid.Columns["InvoiceAmount"].TextAlignment = ContentAlignment.MiddleRight;
                        Grid.Columns["InvoiceAmount"].FormatString = "{0:N2}";
                    }                    
                }

                Grid.AllowAutoSizeColumns = true;

                BestFitColumns(Grid);
            }
            finally
            {
                this.TranslateNow();
                isDate = true;

                HideWaitForm();
            }
        }

        /// <summary>
        /// Returns null without calling the API when no number is selected, and null after showing
        /// the errors when the response fails; otherwise the lines become a DataSet with one table
        /// named "CDR". ToDateValue must hold a value, because .Value is read.
        /// </summary>
        private async Task<DataSet> GetDataSource()
        {
            if (string.IsNullOrWhiteSpace(mobileNumber))
            {
                return null;
            }

            var response = await consumptionClient.GetMobileConsumptions(Helper.company.Id,
                                                                         mobileNumber,
                                                                         btnDateTime.FromDateValue,
                                                                         btnDateTime.ToDateValue.Value);

            if (!response.Success)
            {
                this.dialogHandler.ShowErrors(this.Text, response.Errors);
                return null;
            }

            return response.Data.ToDataSet<Statistics.Contracts.DTOs.MobileConsumptionLineDTO>("CDR", true);
        }

        /// <summary>
        /// Sets the flag so the next OnRefresh rebinds the dropdown for the new company.
        /// </summary>
        public override void OnCompanyChanged()
        {
            IsCompanyChanged = true;
            base.OnRefresh();
        }

        /// <summary>
        /// When the flag is set it is cleared first, and the dropdown is emptied and bound to the
        /// first table of the combo sources at a fixed 200x20 size; in every case a current
        /// selection becomes mobileNumber before RefreshData starts.
        /// </summary>
        public override void OnRefresh(ipoRefreshReason reason)
        {
            if (IsCompanyChanged)
            {
                IsCompanyChanged = false;
                RadProgram.ProgramData = null;

                MyjalvoTraCombo combo = RadProgram.ProgramData.Combos[0];

                DropDownListElement.Text = "";

                DropDownListElement.DataSource = new DataView(RadProgram.ProgramData.ComboSources.Tables[0]);
                DropDownListElement.AutoSize = false;
                DropDownListElement.Size = new Size(200, 20);
            }

            // Refresh from dropdown
            if (DropDownListElement.SelectedValue != null)
            {
                mobileNumber = DropDownListElement.SelectedValue.ToString();
            }
            RefreshData();
        }

        /// <summary>
        /// Found by position: first ribbon tab, second group, first item as a button group, and
        /// that group's second item as the dropdown; with another ribbon layout the casts yield
        /// null.
        /// </summary>
        RadDropDownListElement DropDownListElement
        {
            get { return (((RadProgram.RibbonTabs[0].RibbonGroups[1].Items[0]) as RadRibbonBarButtonGroup).Items[1] as RadDropDownListElement); }
        }
    }
}
