/*
 * Shows a WPF list of speed-dial phone books in a WinForms form, with a separate detail view in
 * the program's details element host. When the bootstrapper view has loaded, the list view model
 * gets the logged-in employee, current company and load-time handler. The form then applies the
 * theme, a pending layout and any search, and creates the details bootstrapper if there is none.
 * The phone book selected in the list is sent to the detail view model as its SelectedConfigValue
 * whenever the detail view loads, opens or a matching selection event arrives. HasChanges reports
 * unsaved phone books.
 */
using Caliburn.Micro;
using Communicator.Services.DTO;
using Events;
using elbeLix;
using SpeedDialsWPF.Presentations;
using SpeedDialsWPF.ViewModels;
using System;
using System.CodeDom;
using System.IO;
using System.Linq;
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
    public class SpeedDialPhoneBooksView : WpfForm<SpeedDialsWPF.ViewModels.SpeedDialPhoneBooksViewModel>, ISupportLayoutSerialize,
                                           IHandle<SelectionChangedEvent>
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Set once the bootstrapper view has loaded; before that, SetLayoutData only stores its
        /// input.
        /// </summary>
        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Latest layout passed too early; applied and cleared in OnBootStrapperViewLoaded.
        /// </summary>
        private string layout = null;

        protected WinformsCaliburnBootstrapper<SpeedDialsWPF.ViewModels.SpeedDialPhoneBookDetailViewModel> detailsBootStrapper;

        public SpeedDialPhoneBooksView(Autofac.IContainer container)
            : base(container)
        {
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            this.EventSender.Subscribe(this);

            // Employee and company are set before the layout is applied and the search runs below.
            if (this.ViewModel != null)
            {
                // Reads the user id through Helper.loginResult.UserLogin, so a login result must
                // exist when the view loads.
                this.ViewModel.EmployeeId = Helper.loginResult.UserLogin.ID;
                this.ViewModel.CompanyId = Helper.CurrentCompany;
                this.ViewModel.ShowLoadedEvent += ShowLoadTime;
            }

            this.OnThemeChanged();

            // Set before the stored layout is replayed, so the SetLayoutData call applies it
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

            // A bootstrapper created earlier by GetCustomToolWindowContent is kept; one is created
            // here only if there is none yet.
            if (detailsBootStrapper == null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<SpeedDialsWPF.ViewModels.SpeedDialPhoneBookDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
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
            // Until the bootstrapper view has loaded, only the latest layout is kept.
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
        public override System.Windows.Forms.Control GetCustomToolWindowContent()
        {
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;

            if (RadProgram.ToolWindowContent != null)
            {
                // Built whenever tool window content exists, replacing any current bootstrapper;
                // its ViewLoaded handler then fills the new detail view model.
                detailsBootStrapper = new WinformsCaliburnBootstrapper<SpeedDialsWPF.ViewModels.SpeedDialPhoneBookDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);

                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += this.mdiChild_KeyDown_Input;
            }
            return RadProgram.DetailsElementHost;
        }

        private void DetailsBootStrapperViewLoaded(object sender, EventArgs e)
        {

            if (detailsBootStrapper?.ViewModel != null)
            {
                // Theme, list reference and translation are set first, then the phone book
                // selected in the list becomes the detail's SelectedConfigValue.
                detailsBootStrapper.ViewModel.TelerikTheme = this.ViewModel.TelerikTheme;
                detailsBootStrapper.ViewModel.ListViewModel = this.ViewModel;
                detailsBootStrapper.ViewModel.TranslateNow();
                detailsBootStrapper.ViewModel.SelectedConfigValue = ViewModel.SelectedPhoneBook;
            }
        }
        public override void DetailsViewDisplayed()
        {
            // Pushes the current selection when the details window opens, since ConfigValueChanged
            // skips updates while it is closed.
            ConfigValueChanged();
        }

        public void ConfigValueChanged()
        {
            // No update while the details window is closed or before the detail view model exists.
            if (!RadMain.Instance.DetailsWindowOpen) { return; }

            if (detailsBootStrapper?.ViewModel == null) { return; }

            detailsBootStrapper.ViewModel.SelectedConfigValue = ViewModel.SelectedPhoneBook;
        }

        void IHandle<SelectionChangedEvent>.Handle(SelectionChangedEvent message)
        {

            // Selection events from list views with another view model type are ignored.
            if (message.ViewModelType != this.ViewModel.GetType()) { return; }

            ConfigValueChanged();
        }

        public override bool HasChanges
        {
            // False when there is no view model or no phone book list; otherwise true if any phone
            // book's ObjectState is not Unchanged. Assignments are ignored.
            get => ViewModel?.PhoneBooks != null &&
                   ViewModel.PhoneBooks.Any(m => m.ObjectState != ObjectState.Unchanged);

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
            this.Text = "SpeedDialPhoneBooksView";
        }

        #endregion
    }
}
