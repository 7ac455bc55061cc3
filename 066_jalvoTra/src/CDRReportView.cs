/*
 * Shows call-record reports. After the bootstrapper view has loaded, it hands the company and
 * filters to the view model, applies any layout stored before that point, reapplies search text
 * and then builds the report controls. LoadControls sets the from/to date element to the current
 * UTC time. It replaces the contents of the panel holding the ReportCombo item with a new dropdown
 * of five translated report names, whose selection changes go straight to the view model. Later
 * date changes copy the range to the view model and reload its data, while loadingControls keeps
 * them from reloading during control building.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Translations;
using WebOrderModel;
using Autofac;
using Statistics.ViewModels;
using elbeLix;
using System.IO;
using Telerik.WinControls.Layouts;
using jalvoTra.Properties;
using Telerik.WinControls.UI.Data;
using Telerik.WinControls.UI;

namespace jalvoTra
{
    public class CDRReportView : WpfForm<CDRReportViewModel>, ISupportLayoutSerialize
    {
        private bool bootStrapperIsReady = false;
        private string layout = null;
        private string btnDateName = "from-to-datetime";
        private RadAdvanceDateTimeElement btnDateTime = null;
        private RadDropDownListElement rDrpCDRReports = null;
        /// <summary>
        /// True while LoadControls runs; date changes in that window update the view model's range
        /// without calling LoadData.
        /// </summary>
        private bool loadingControls = true;
        private System.ComponentModel.IContainer components = null;

        public CDRReportView(Autofac.IContainer container) : base(container)
        {
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            
            EventSender.Subscribe(this);
            
            if (ViewModel != null)
            {
                ViewModel.CompanyId = Helper.CurrentCompany;
                var filter = Filter.ToDictionary(x => x.Identity, x => x.StringValues);
                ViewModel.Filters = filter;
            }
            
            OnThemeChanged();
            bootStrapperIsReady = true;
            if (!string.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }
            OnThemeChanged();

            var searchText = RadProgram.Search;
            if (!String.IsNullOrWhiteSpace(searchText))
            {
                RadProgram.Search = searchText;
                OnRefreshBySearchBox(searchText);
            }

            LoadControls();
        }

        private void LoadControls()
        {
            loadingControls = true;

            btnDateTime = RadProgram.GetAdvanceDate(btnDateName);
            btnDateTime.FromDateValue = DateTime.UtcNow;
            btnDateTime.ToDateValue = DateTime.UtcNow;
            btnDateTime.AdvanceDateTimeElement.OnDateValueChanged += btnDateTime_ValueChanged;

            // The ReportCombo item is used only to find its parent stack panel; clearing that
            // panel's children removes the item and anything else in it before the new dropdown is
            // added.
            var radStackLayoutPanel = (StackLayoutPanel)RadProgram.GetRadItem("ReportCombo").Parent;
            
            radStackLayoutPanel.Children.Clear();

            rDrpCDRReports = new RadDropDownListElement();
            rDrpCDRReports.Items.Clear();
            rDrpCDRReports.Items.Add(Translation.GetTranslation("Concurrent Calls"));
            rDrpCDRReports.Items.Add(Translation.GetTranslation("Number of Calls"));
            rDrpCDRReports.Items.Add(Translation.GetTranslation("Call Duration"));
            rDrpCDRReports.Items.Add(Translation.GetTranslation("Total Agent Data"));
            rDrpCDRReports.Items.Add(Translation.GetTranslation("Inbound calls"));
            rDrpCDRReports.AutoSize = false;
            rDrpCDRReports.Size = new System.Drawing.Size(140, 20);

            radStackLayoutPanel.Children.Add(rDrpCDRReports);

            // Index 2 is the third item added above, Call Duration; it is set before the handler
            // is attached, so this initial selection does not reach the view model.
            rDrpCDRReports.SelectedIndex = 2;
            rDrpCDRReports.SelectedIndexChanged += new PositionChangedEventHandler(ViewModel.rDrpCDRReports_SelectedIndexChanged);

            loadingControls = false;
        }

        /// <summary>
        /// Returns layout as string data
        /// </summary>
        /// <returns></returns>
        public string GetLayoutData()
        {
            string output = "";
            if (ViewModel != null)
            {

                // Returns an empty string when there is no view model or it hands back no stream;
                // otherwise the whole stream is read as text.
                var steam = ViewModel.GetLayout();
                if (steam != null)
                {
                    StreamReader reader = new StreamReader(steam);
                    output = reader.ReadToEnd();
                }
            }

            return output;
        }
        /// <summary>
        /// Set layout of data
        /// </summary>
        /// <param name="layoutData"></param>
        public void SetLayoutData(string layoutData)
        {
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
                return;
            }
            if (ViewModel != null && !String.IsNullOrWhiteSpace(layoutData))
            {
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(layoutData);
                System.IO.MemoryStream inStr = new System.IO.MemoryStream(bytes);
                ViewModel.SetLayout(inStr);
            }
        }

        private async void btnDateTime_ValueChanged(object sender, bool channged)
        {
            ViewModel.FromDate = btnDateTime.FromDateValue;
            // A null end date falls back to the current UTC time; the start date is copied as is.
            ViewModel.ToDate = btnDateTime.ToDateValue ?? DateTime.UtcNow;

            // Reloads only for changes made after LoadControls has finished.
            if (!loadingControls)
            {
                await ViewModel.LoadData();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(800, 450);
            Text = "CDRReportView";
        }
    }
}
