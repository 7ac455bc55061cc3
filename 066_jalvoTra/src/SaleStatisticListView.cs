/*
 * Shows a WPF sales statistics list inside a WinForms form with a date range on its ribbon. When
 * the WPF content loads, the date control is fetched and both ends are set to the current UTC
 * time. The form's filters, whitelabel id and that range then go to the view model. Layout strings
 * sent before the bootstrapper view has loaded are held and applied in OnBootStrapperViewLoaded,
 * which also applies the theme and runs a search if one is entered.
 */
using Caliburn.Micro;
using Communicator.Services.DTO;
using Events;
using jalvoTra.RibbonClasses;
using elbeLix;
using System;
using System.IO;
using System.Linq;
using System.Text;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Gallery;
using WebOrderModel;
using Warehouse.ViewModels;
using WpfControls;
using WpfWinforms;


namespace jalvoTra
{
    public class SaleStatisticListView : WpfForm<Warehouse.ViewModels.SaleStatisticListViewModel>
    {
        private System.ComponentModel.IContainer components = null;

        private bool bootStrapperIsReady = false;
        private string layout = null;

        public SaleStatisticListView(Autofac.IContainer container)
            : base(container)
        {
        }

        public override void WPF_LoadCompleted()
        {
            // btnDateTime must be set before the assignments below; SetDateRange reads both of its
            // values.
            btnDateTime = RadProgram.GetAdvanceDate(btnDateName);
            // Both ends come from separate UtcNow reads, so the first range covers only the
            // current instant of today in UTC.
            btnDateTime.FromDateValue = DateTime.UtcNow;
            btnDateTime.ToDateValue = DateTime.UtcNow;

            if (ViewModel != null)
            {
                // ToDictionary throws an ArgumentException if two filters share an Identity.
                var filters = this.Filter.ToDictionary(x => x.Identity, x => x.StringValues);
                // Pass filters to the vieomodel
                this.ViewModel.Filters = filters;

                this.ViewModel.SetWhitelabelId(Helper.WLOperatorID);
                // .Value reads the ToDateValue that was assigned just above.
                this.ViewModel.SetDateRange(this.btnDateTime.FromDateValue, this.btnDateTime.ToDateValue.Value);
            }
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            this.EventSender.Subscribe(this);

            // From here on SetLayoutData applies layouts at once instead of storing them.
            bootStrapperIsReady = true;
            if (!String.IsNullOrWhiteSpace(this.layout))
            {
                SetLayoutData(this.layout);
                // Clearing the stored layout stops it from being applied a second time.
                this.layout = null;
            }

            this.OnThemeChanged();

            // If there is a search text entered, do the search
            string comboText = RadProgram.Search;
            if (!String.IsNullOrWhiteSpace(comboText))
            {
                RadProgram.Search = comboText;
                this.OnRefreshBySearchBox(comboText);
            }
        }
        public string GetLayoutData()
        {
            string data = "";

            if (this.ViewModel != null)
            {
                // Gives an empty string when there is no view model or GetLayout returns null.
                Stream mem_stream = this.ViewModel.GetLayout();
                if (mem_stream != null)
                {
                    StreamReader reader = new StreamReader(mem_stream);
                    data = reader.ReadToEnd();
                }
            }
            return data;
        }

        public void SetLayoutData(string layoutData)
        {
            if (!bootStrapperIsReady)
            {
                // Only the most recent early layout is kept; earlier ones are overwritten.
                this.layout = layoutData;
                return;
            }

            // Null, empty and whitespace-only layouts are skipped and do not replace the current
            // layout.
            if (this.ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                byte[] bytes = UTF8Encoding.UTF8.GetBytes(layoutData);
                MemoryStream mem_strim = new MemoryStream(bytes);
                this.ViewModel.SetLayout(mem_strim);
            }
        }

        public override bool HasChanges
        {
            get => ViewModel == null;
            set { }
        }
        private void ViewModel_CloseProgramEvent()
        {

            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Text = "SummedPurchaseStatisticListView";
        }

        #endregion
    }
}
