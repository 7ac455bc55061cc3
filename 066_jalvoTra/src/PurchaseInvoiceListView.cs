/*
 * Shows a WPF purchase invoice list inside a WinForms form and links the two sides. When the WPF
 * content finishes loading, the form's filters, current company and whitelabel id go to the view
 * model. Once the bootstrapper view has loaded, the form subscribes to events, applies any layout
 * that arrived too early, applies the theme and runs a search if one is entered. Layout text moves
 * both ways as UTF-8 through the view model's stream methods. Selection events for this view model
 * type make the ribbon refresh.
 */
using Caliburn.Micro;
using Communicator.Services.DTO;
using Events;
using jalvoTra.RibbonClasses;
using elbeLix;
using System;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Services;
using System.Text;
using System.Windows.Media.Effects;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Gallery;
using WebOrderModel;
using Warehouse.ViewModels;
using WpfControls;
using WpfWinforms;


namespace jalvoTra
{
    public class PurchaseInvoiceListView : WpfForm<Warehouse.ViewModels.PurchaseInvoiceListViewModel>, IHandle<SelectionChangedEvent>
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Set to true in OnBootStrapperViewLoaded and never reset; until then SetLayoutData only
        /// stores its input in layout.
        /// </summary>
        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Holds the layout passed before the bootstrapper was ready; a second early call
        /// overwrites the first, and the field is cleared once it is applied.
        /// </summary>
        private string layout = null;

        public PurchaseInvoiceListView(Autofac.IContainer container)
            : base(container)
        {
        }

        public override void WPF_LoadCompleted()
        {
            if (ViewModel != null)
            {
                // ToDictionary throws an ArgumentException if two filters share an Identity, so
                // identities must be unique.
                var filters = this.Filter.ToDictionary(x => x.Identity, x => x.StringValues);
                // Pass filters to the vieomodel
                this.ViewModel.Filters = filters;

                this.ViewModel.CompanyId = Helper.CurrentCompany;
                this.ViewModel.SetWhitelabelId(Helper.WLOperatorID);
            }

            base.WPF_LoadCompleted();
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            this.EventSender.Subscribe(this);

            bootStrapperIsReady = true;
            if (!String.IsNullOrWhiteSpace(this.layout))
            {
                // Runs after bootStrapperIsReady is set, so SetLayoutData applies the stored text
                // instead of storing it again; clearing the field stops a second replay.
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

        public override bool OnCommand(MyjalvoTraRibbon command)
        {
            return base.OnCommand(command);
        }

        public string GetLayoutData()
        {
            string data = "";

            if (this.ViewModel != null)
            {
                // Gives an empty string when there is no view model or GetLayout returns null;
                // otherwise text is read from the stream's current position to its end.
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
                this.layout = layoutData;
                return;
            }

            // Null, empty and whitespace-only layouts are skipped, so they never replace the
            // current layout.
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

        void IHandle<SelectionChangedEvent>.Handle(SelectionChangedEvent message)
        {
            // preventing change if this isnt an invoice viewmodel
            if (message.ViewModelType != this.ViewModel.GetType()) { return; }

            // The null-conditional calls skip the refresh when there is no program or no ribbon
            // class.
            RibbonClass ribbonClass = RadProgram?.GetRibbonClass;
            ribbonClass?.OnSelectedRowChanged();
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
            this.Text = "PurchaseInvoiceListView";
        }

        #endregion
    }
}
