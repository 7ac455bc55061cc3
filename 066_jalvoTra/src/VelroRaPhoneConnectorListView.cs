/*
 * Hosts the phone connector list view model in a WinForms window and mirrors the selected
 * connector into a detail panel. When the hosted view loads, OnBootStrapperViewLoaded subscribes
 * to messages, hands filters and the current company to the view model, and applies layout text
 * buffered by SetLayoutData. It then reruns the current search and creates the detail bootstrapper
 * inside RadProgram.DetailsElementHost. The detail view model receives the selected connector when
 * it loads, when details are displayed and when a matching selection message arrives. A save
 * message resets the change flag and either closes the window or refreshes the ribbon.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using Telerik.WinControls.UI;
using Autofac;
using Caliburn.Micro;
using Events;
using jalvoTra.Classes;
using jalvoTra.RibbonClasses;
using WpfControls;
using WpfControls.Layout;
using WpfWinforms;
using VelroRa.ViewModels;

namespace jalvoTra
{
    public class VelroRaPhoneConnectorListView : WpfForm<PhoneConnectorListViewModel>, IHandle<SaveDoneEvent>,
      IHandle<SelectionChangedEvent>
    {
        /// <summary>
        /// Drives the detail panel. It is set on first load and overwritten each time
        /// GetCustomToolWindowContent finds tool window content.
        /// </summary>
        protected WinformsCaliburnBootstrapper<VelroRa.ViewModels.Dialogs.PhoneConnectorDetailViewModel> detailsBootStrapper;
        /// <summary>
        /// Guards SetLayoutData: while false, layout text is only kept in layout.
        /// </summary>
        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Pending layout text from before load; used once and then reset to null.
        /// </summary>
        private string layout = null;
        private System.ComponentModel.IContainer components = null;

        public VelroRaPhoneConnectorListView(IContainer container) : base(container)
        {
        } // constructor with container-----------------

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();

            if (EventSender != null)
            {
                // Subscribing registers this window for both save and selection messages.
                EventSender.Subscribe(this);
            }

            if (this.ViewModel != null)
            {

                // Filters are keyed by Identity, so a repeated identity makes ToDictionary throw.
                var filters = Filter.ToDictionary(x => x.Identity, x => x.StringValues);
                this.ViewModel.Filters = filters;
                this.ViewModel.CompanyId = Helper.CurrentCompany;
            }

            OnThemeChanged();

            // Set before the pending layout is replayed, so the call below applies it rather than
            // storing it again.
            bootStrapperIsReady = true;

            if (!String.IsNullOrWhiteSpace(layout))
            {
                this.SetLayoutData(layout);
                layout = null;
            }

            OnThemeChanged();

            string search = RadProgram.Search;

            // An empty or whitespace search leaves the list unfiltered.
            if (!String.IsNullOrWhiteSpace(search))
            {
                RadProgram.Search = search;
                this.OnRefreshBySearchBox(search);
            }

            // Only the first load creates the bootstrapper; GetCustomToolWindowContent may swap in
            // another.
            if (detailsBootStrapper == null)
            {
                this.detailsBootStrapper = new WinformsCaliburnBootstrapper<VelroRa.ViewModels.Dialogs.PhoneConnectorDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                this.detailsBootStrapper.DisplayView();
                this.detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                this.detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }
        }

        #region Implementation of IForm

        public string GetLayoutData()
        {
            // An empty string stands for "no layout" when there is no view model or no stream.
            string retVal = "";
            if (this.ViewModel != null)
            {
                var stream = this.ViewModel.GetLayout();
                if (stream != null)
                {
                    StreamReader strm = new StreamReader(stream);
                    retVal = strm.ReadToEnd();
                }
            }

            return retVal;
        }

        public void SetLayoutData(string layoutData)
        {
            // Before load, the latest text replaces any earlier pending text. After load, blank
            // text is dropped and the rest is handed over as a UTF-8 memory stream. Example: text
            // set early is stored, then replayed by OnBootStrapperViewLoaded once the flag is
            // true.
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
            }
            else if (this.ViewModel != null && !String.IsNullOrWhiteSpace(layoutData))
            {
                byte[] bytes = Encoding.UTF8.GetBytes(layoutData);
                MemoryStream eventStream = new MemoryStream(bytes);
                this.ViewModel.SetLayout(eventStream);
            }
        }

        #endregion Implementation of IForm

        #region Implementation of IHandle<in SaveDoneEvent>

        void IHandle<SaveDoneEvent>.Handle(SaveDoneEvent e)
        {
            this.HasChanges = false;

            // A missing SaveEvent closes the window just as CloseOnSucces does; otherwise the
            // ribbon is refreshed.
            if (e.SaveEvent == null || e.SaveEvent.CloseOnSucces)
            {
                Close();
                return;
            }
            RadProgram.ribclass?.OnOpenForm();

        }

        #endregion Implementation of IHandle<in SaveDoneEvent>

        #region Implementation of IOfficeForm

        public override bool HasChanges
        {
            get
            {
                // Recomputed from the rows on every read, so any connector whose ObjectState is
                // nonzero makes it true. The base value written by the setter is not read here.
                return this.ViewModel != null && this.ViewModel.PhoneConnectors.Any(x => x.ObjectState != 0);
            }
            set { base.HasChanges = value; }
        }

        public override Control GetCustomToolWindowContent()
        {
            // The shared host is made visible and returned in every case. A fresh detail
            // bootstrapper is attached only when RadProgram has tool window content.
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;

            if (RadProgram.ToolWindowContent != null)
            {
                this.detailsBootStrapper = new WinformsCaliburnBootstrapper<VelroRa.ViewModels.Dialogs.PhoneConnectorDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                this.detailsBootStrapper.DisplayView();
                this.detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                this.detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }

            return RadProgram.DetailsElementHost;
        }

        private void DetailsBootStrapperViewLoaded(object sender, EventArgs e)
        {
            // Theme and translations are applied before the selection is copied, all under the
            // busy indicator. CanSelectUser is true only for a connector in the Added state; an
            // existing connector or no selection gives false, because a null state never equals
            // Added.
            if (this.detailsBootStrapper?.ViewModel != null)
            {
                this.detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
                this.detailsBootStrapper.ViewModel.TelerikTheme = this.ViewModel.TelerikTheme;
                this.detailsBootStrapper.ViewModel.TranslateNow();
                this.detailsBootStrapper.ViewModel.SelectedPhoneConnector = this.ViewModel.SelectedPhoneConnector;
                detailsBootStrapper.ViewModel.CanSelectUser = this.ViewModel.SelectedPhoneConnector?.ObjectState == ObjectState.Added;
                this.detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }

        public override void DetailsViewDisplayed()
        {
            ConfigValueChanged();
        }

        public void ConfigValueChanged()
        {
            // Skips all work while the details window is closed or before the detail view model
            // exists.
            if (!RadMain.Instance.DetailsWindowOpen)
                return;

            if (this.detailsBootStrapper?.ViewModel == null)
            {
                return;
            }

            detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
            this.detailsBootStrapper.ViewModel.SelectedPhoneConnector = this.ViewModel.SelectedPhoneConnector;
            this.detailsBootStrapper.ViewModel.CanSelectUser = this.ViewModel.SelectedPhoneConnector?.ObjectState == ObjectState.Added;
            detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
        }


        #endregion Implementation of IOfficeForm

        void IHandle<SelectionChangedEvent>.Handle(SelectionChangedEvent message)
        {
            // Messages from any other view model type are ignored; the runtime type must match
            // exactly.
            if (message.ViewModelType != this.ViewModel.GetType())
                return;

            ConfigValueChanged();
        }





        protected override void Dispose(bool disposing)
        {
            // components exists only after InitializeComponent; base disposal always runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(800, 450);
            Text = "VelroRaPhoneConnectorListView";
        }
    }
}
