/*
 * Shows a WPF purchase statistics list inside a WinForms form that has a date range and an
 * "Include unique IDs" toggle on its ribbon. When the WPF content loads, the date picker is set to
 * today, and the filters, whitelabel id, date range and toggle state go to the view model. Ribbon
 * command 1574 later pushes the toggle state again. Layouts that arrive before the bootstrapper
 * view has loaded are held and applied in OnBootStrapperViewLoaded. The same method applies the
 * theme and runs a search if one is entered.
 */
using Caliburn.Micro;
using Communicator.Services.DTO;
using Events;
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
    public class PurchaseStatisticListView : WpfForm<Warehouse.ViewModels.PurchaseStatisticListViewModel>
    {
        private System.ComponentModel.IContainer components = null;

        private bool bootStrapperIsReady = false;
        private string layout = null;

        public PurchaseStatisticListView(Autofac.IContainer container)
            : base(container)
        {
        }

        public override void WPF_LoadCompleted()
        {
            // ShowLoadTime is attached on every call, so the view model raises the load-time
            // display.
            this.ViewModel.ShowLoadedEvent += ShowLoadTime;
            // The date control must be fetched before the two assignments below. SetDateRange
            // reads both of its values.
            btnDateTime = RadProgram.GetAdvanceDate(btnDateName);
            // Both ends are set from separate UtcNow reads, so the range starts as a single
            // instant of today (in UTC), e.g. from 10:00:00.000 to 10:00:00.001.
            btnDateTime.FromDateValue = DateTime.UtcNow;
            btnDateTime.ToDateValue = DateTime.UtcNow;

            // Only CheckState.Checked counts as true; Unchecked and Indeterminate both give false.
            // The cast throws if the item found is not a RadToggleButtonElement.
            bool includeUniqueId = ((RadToggleButtonElement)RadProgram.GetRadItem("Include unique IDs")).CheckState == System.Windows.Forms.CheckState.Checked;

            if (ViewModel != null)
            {
                var filters = this.Filter.ToDictionary(x => x.Identity, x => x.StringValues);
                // Pass filters to the vieomodel
                this.ViewModel.Filters = filters;

                this.ViewModel.SetWhitelabelId(Helper.WLOperatorID);
                // .Value reads the ToDateValue that was set just above.
                this.ViewModel.SetDateRange(this.btnDateTime.FromDateValue, this.btnDateTime.ToDateValue.Value);
                this.ViewModel.SetIncludeUniqueId(includeUniqueId);
            }
        }

        public override bool OnCommand(MyjalvoTraRibbon command)
        {
            // Any command whose ERPID is not 1574 is declined with false, without going to
            // base.OnCommand.
            if (command.ERPID != 1574)
            {
                return false;
            }

            if (ViewModel == null)
            {
                return false;
            }
            // The toggle's state is read again each time, so the view model follows the toggle's
            // current state.
            RadToggleButtonElement toggleButton = (RadToggleButtonElement)RadProgram.GetRadItem("Include unique IDs");
            bool isChecked = toggleButton.CheckState == System.Windows.Forms.CheckState.Checked;
            this.ViewModel.SetIncludeUniqueId(isChecked);

            // Returning true reports that the command was handled.
            return true;
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            this.EventSender.Subscribe(this);

            bootStrapperIsReady = true;
            // Layout stored by SetLayoutData before this point is applied now and then cleared, so
            // it is applied only once.
            if (!String.IsNullOrWhiteSpace(this.layout))
            {
                SetLayoutData(this.layout);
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
            // Stays empty when there is no view model or GetLayout returns null.
            string data = "";

            if (this.ViewModel != null)
            {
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
            // Until the bootstrapper view has loaded, only the latest layout is kept;
            // OnBootStrapperViewLoaded applies it.
            if (!bootStrapperIsReady)
            {
                this.layout = layoutData;
                return;
            }

            if (this.ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                // UTF8.GetBytes writes no byte-order mark, so the stream holds only the encoded
                // layout text.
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
