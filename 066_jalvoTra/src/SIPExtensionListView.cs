/*
 * Shows a WPF list of SIP extensions in a WinForms form and feeds a separate detail view hosted in
 * the program's details element host. When the list content loads, the view model gets the current
 * company, a company list with a placeholder entry at the front, and the load-time and close
 * handlers. Once the bootstrapper view has loaded, the form subscribes to events, applies a
 * pending layout and a search, and creates the details bootstrapper if there is none. When the
 * detail view loads or the list selection changes, lookup lists and the selected extension are
 * copied from the list view model into the detail view model. Language changes retranslate the
 * detail view.
 */
using Caliburn.Micro;
using Communicator.Services.DTO;
using Events;
using Events.Delegates;
using jalvoTra.RibbonClasses;
using elbeLix;
using SIPExtensionSystem.Presentation;
using SIPExtensionSystem.ViewModels;
using SIPExtensionSystem.ViewModels.Dialogs;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Gallery;
using WebOrderModel;
using WpfControls;
using WpfControls.Layout;
using WpfWinforms;


namespace jalvoTra
{
    public class SIPExtensionListView : WpfForm<SIPExtensionSystem.ViewModels.SIPExtensionListViewModel>, ISupportLayoutSerialize,
                                           IHandle<SelectionChangedEvent>, IHandle<LanguageChanged>
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Set once the bootstrapper view has loaded; before that, SetLayoutData only stores its
        /// input.
        /// </summary>
        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Latest layout passed before bootStrapperIsReady became true; applied and cleared in
        /// OnBootStrapperViewLoaded.
        /// </summary>
        private string layout = null;

        /// <summary>
        /// Created either in OnBootStrapperViewLoaded (only when still null) or in
        /// GetCustomToolWindowContent (whenever a tool window content exists), in which case it
        /// replaces the current instance.
        /// </summary>
        protected WinformsCaliburnBootstrapper<SIPExtensionSystem.ViewModels.Dialogs.SIPExtensionDetailViewModel> detailsBootStrapper;

        public SIPExtensionListView(Autofac.IContainer container)
            : base(container)
        {
        }

        public override void WPF_LoadCompleted()
        {
            this.ViewModel.CompanyId = Helper.CurrentCompany;
            // new List copies the helper's entries, so the insert below changes only the view
            // model's list.
            this.ViewModel.Companies = new List<elbeLix.Company>(Helper.companies);
            // The placeholder built from -1, an empty string and true goes at index 0; e.g. with
            // two helper companies the list holds three entries, the placeholder first.
            this.ViewModel.Companies.Insert(0, (new elbeLix.Company(-1, "", true)));

            this.ViewModel.ShowLoadedEvent += ShowLoadTime;
            // CloseProgramEvent from the view model closes this form through
            // ViewModel_CloseProgramEvent.
            this.ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;

            base.WPF_LoadCompleted();
        }
        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            this.EventSender.Subscribe(this);

            this.OnThemeChanged();

            // Set before the stored layout is replayed, so the SetLayoutData call below applies it
            // instead of storing it again.
            bootStrapperIsReady = true;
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

            if (detailsBootStrapper == null)
            {
                // The detail view is hosted in RadProgram.DetailsElementHost; ViewLoaded later
                // fills its view model and KeyDownEvent sends key presses to this form's key
                // handler.
                detailsBootStrapper = new WinformsCaliburnBootstrapper<SIPExtensionSystem.ViewModels.Dialogs.SIPExtensionDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += this.mdiChild_KeyDown_Input;
            }
        }
        public string GetLayoutData()
        {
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
            if (!bootStrapperIsReady)
            {
                this.layout = layoutData;
                return;
            }

            if (this.ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                byte[] bytes = UTF8Encoding.UTF8.GetBytes(layoutData);
                MemoryStream mem_strim = new MemoryStream(bytes);
                this.ViewModel.SetLayout(mem_strim);
            }
        }
        public override bool HasChanges
        {
            // True only when a view model exists and at least one extension's ObjectState is not
            // Unchanged; e.g. three extensions with one modified gives true. Assignments are
            // ignored.
            get => ViewModel != null &&
                   ViewModel.SIPExtensions.Any(m => m.ObjectState != ObjectState.Unchanged);

            set { }
        }
        public override System.Windows.Forms.Control GetCustomToolWindowContent()
        {
            // The host is made visible and fixed in size before it is returned as the tool window
            // content.
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;

            if (RadProgram.ToolWindowContent != null)
            {
                // A new bootstrapper is built each time tool window content exists; its ViewLoaded
                // handler copies the list data into the new detail view model.
                detailsBootStrapper = new WinformsCaliburnBootstrapper<SIPExtensionSystem.ViewModels.Dialogs.SIPExtensionDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);

                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += this.mdiChild_KeyDown_Input;
            }
            return RadProgram.DetailsElementHost;
        }

        private void DetailsBootStrapperViewLoaded(object sender, EventArgs e)
        {
            // Does nothing until the detail view model exists.
            if (detailsBootStrapper?.ViewModel != null)
            {
                // The busy indicator stays on while the theme, list reference, translation, lookup
                // lists and selection are set, and is turned off at the end.
                detailsBootStrapper.ViewModel.ShowBusyIndicator = true;

                detailsBootStrapper.ViewModel.TelerikTheme = this.ViewModel.TelerikTheme;
                detailsBootStrapper.ViewModel.ListViewModel = this.ViewModel;
                detailsBootStrapper.ViewModel.TranslateNow();

                detailsBootStrapper.ViewModel.Employees = ViewModel.Employees;
                detailsBootStrapper.ViewModel.Mobiles = ViewModel.Mobiles;
                detailsBootStrapper.ViewModel.SIPExtensionStates = ViewModel.SIPExtensionStates;
                detailsBootStrapper.ViewModel.Companies = ViewModel.Companies;
                detailsBootStrapper.ViewModel.PhoneTypes = ViewModel.PhoneTypes;
                // The selected extension is assigned after the lookup lists, so the lookups are
                // already set when the selection arrives.
                detailsBootStrapper.ViewModel.SelectedSIPExtension = ViewModel.SelectedSIPExtension;

                detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }

        public override void DetailsViewDisplayed()
        {
            // Selection changes skipped while the details window was closed are pushed here once
            // it opens.
            SelectionChanged();
        }

        public void SelectionChanged()
        {
            // While the details window is closed no data is pushed; DetailsViewDisplayed catches
            // up later.
            if (!RadMain.Instance.DetailsWindowOpen) { return; }

            // Unlike DetailsBootStrapperViewLoaded, this refresh leaves theme, list reference and
            // translation alone and copies only the lookup lists and the selection.
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
                detailsBootStrapper.ViewModel.Employees = ViewModel.Employees;
                detailsBootStrapper.ViewModel.Mobiles = ViewModel.Mobiles;
                detailsBootStrapper.ViewModel.SIPExtensionStates = ViewModel.SIPExtensionStates;
                detailsBootStrapper.ViewModel.Companies = ViewModel.Companies;
                detailsBootStrapper.ViewModel.PhoneTypes = ViewModel.PhoneTypes;
                detailsBootStrapper.ViewModel.SelectedSIPExtension = ViewModel.SelectedSIPExtension;

                detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }

        private void ViewModel_CloseProgramEvent()
        {

            this.Close();
        }

        void IHandle<SelectionChangedEvent>.Handle(SelectionChangedEvent message)
        {
            // Selection events from list views with another view model type are ignored; the check
            // compares exact runtime types.
            if (message.ViewModelType != this.ViewModel.GetType()) { return; }
            SelectionChanged();
        }
        #region Translate
        void IHandle<LanguageChanged>.Handle(LanguageChanged message)
        {
            Translate();
        }
        /// <summary>
        /// Only the detail view is retranslated, and only once its view model exists; derived forms
        /// may override this.
        /// </summary>
        public virtual void Translate()
        {
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.TranslateNow();
            }
        }
        #endregion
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
            this.Text = "SIPExtensionListView";
        }

        #endregion
    }
}
