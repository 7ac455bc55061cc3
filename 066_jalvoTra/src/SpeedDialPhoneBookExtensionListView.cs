/*
 * Hosts the speed-dial phone book extension list as a WPF view in a WinForms form, with a detail
 * view model in the shared details host for the selected extension. On load it subscribes to
 * events, gives the list the logged-in user's ID and current company, applies a layout held since
 * before load, reapplies non-blank search text from RadProgram and creates the detail
 * bootstrapper. The detail view gets the theme, a list reference, translations, the selected
 * extension, phone books and SIP extensions when it loads. ConfigValueChanged then repeats the
 * data copy on selection events for this view model type and when the details window opens.
 */
using System;
using System.Linq;
using Autofac;
using Events;
using Serilog;
using Serilog.Sinks.ZalmenixLog;
using SpeedDialsWPF.ViewModels;
using SpeedDialsWPF.ViewModels.Dialogs;
using Telerik.WinControls.UI;
using WpfControls;
using WpfControls.Layout;
using WpfWinforms;
using Events.Delegates;
using Events.Errors;
using Caliburn.Micro;

namespace jalvoTra
{
    public class SpeedDialPhoneBookExtensionListView : WpfForm<SpeedDialPhoneBookExtensionListViewModel>, ISupportLayoutSerialize,
        IHandle<SelectionChangedEvent>
    {
        /// <summary>
        /// Detail bootstrapper in RadProgram.DetailsElementHost. It is created on view load if
        /// null, and GetCustomToolWindowContent builds a new one whenever ToolWindowContent is set.
        /// </summary>
        protected WinformsCaliburnBootstrapper<SpeedDialPhoneBookExtensionDetailViewModel> detailsBootStrapper;
        /// <summary>
        /// False until the list view has loaded. While false, SetLayoutData stores instead of
        /// applying.
        /// </summary>
        bool bootStrapperIsReady = false;
        /// <summary>
        /// Last layout passed in before load. It is cleared once replayed.
        /// </summary>
        string layout = null;
        private System.ComponentModel.IContainer components = null;

        public SpeedDialPhoneBookExtensionListView(IContainer container) : base(container)
        {

        }

        /// <summary>
        /// Setting bootStrapperIsReady before replaying the held layout is what lets SetLayoutData
        /// apply it rather than store it again.
        /// </summary>
        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();

            EventSender.Subscribe(this);

            if (ViewModel != null)
            {
                ViewModel.EmployeeId = Helper.loginResult.UserLogin.ID;
                ViewModel.CompanyId = Helper.CurrentCompany;
                ViewModel.ShowLoadedEvent += ShowLoadTime;
            }

            OnThemeChanged();
            bootStrapperIsReady = true;

            if (!string.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }

            OnThemeChanged();

            // Non-blank search text from RadProgram is written back and used to refresh the list.
            // Blank or null text leaves the list unfiltered.
            var search = RadProgram.Search;
            if (!string.IsNullOrWhiteSpace(search))
            {
                RadProgram.Search = search;
                OnRefreshBySearchBox(search);
            }

            // Skipped if GetCustomToolWindowContent has already created a detail bootstrapper.
            if (detailsBootStrapper == null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<SpeedDialPhoneBookExtensionDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }
        }


        /// <summary>
        /// Reads the view model's layout stream to its end as text. Without a view model or stream
        /// it returns an empty string.
        /// </summary>
        public string GetLayoutData()
        {
            string layoutData = "";

            if (ViewModel != null)
            {
                var layoutStream = ViewModel.GetLayout();
                if (layoutStream != null)
                {
                    var reader = new System.IO.StreamReader(layoutStream);
                    layoutData = reader.ReadToEnd();
                }
            }
            return layoutData;
        }

        /// <summary>
        /// Before load it stores the text, overwriting any earlier value. After load, blank text is
        /// ignored and the rest is handed to ViewModel.SetLayout as a UTF-8 memory stream.
        /// </summary>
        public void SetLayoutData(string layoutData)
        {
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
                return;
            }

            if (ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                var byteArray = System.Text.Encoding.UTF8.GetBytes(layoutData);
                var stream = new System.IO.MemoryStream(byteArray);
                ViewModel.SetLayout(stream);
            }
        }

        /// <summary>
        /// Shows the shared details host at a fixed size and returns it. While ToolWindowContent is
        /// set, each call replaces the detail bootstrapper with a newly wired one.
        /// </summary>
        public override System.Windows.Forms.Control GetCustomToolWindowContent()
        {
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;

            if (RadProgram.ToolWindowContent != null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<SpeedDialPhoneBookExtensionDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }

            return RadProgram.DetailsElementHost;
        }

        /// <summary>
        /// Translation runs before the selected extension, phone books and SIP extensions are
        /// assigned to the detail view.
        /// </summary>
        private void DetailsBootStrapperViewLoaded(object sender, EventArgs e)
        {
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
                detailsBootStrapper.ViewModel.ListViewModel = ViewModel;
                detailsBootStrapper.ViewModel.TranslateNow();

                detailsBootStrapper.ViewModel.SelectedConfigValue = ViewModel.SelectedExtension;
                detailsBootStrapper.ViewModel.PhoneBooks = ViewModel.SpeedDialPhoneBooks;
                detailsBootStrapper.ViewModel.SIPExtensions = ViewModel.SIPExtensions;
            }
        }

        public override void DetailsViewDisplayed()
        {
            ConfigValueChanged();
        }

        /// <summary>
        /// Returns while the details window is closed or the detail view model is missing.
        /// Otherwise it copies the selected extension, phone books and SIP extensions.
        /// </summary>
        public void ConfigValueChanged()
        {
            if (!RadMain.Instance.DetailsWindowOpen)
            {
                return;
            }

            if (detailsBootStrapper?.ViewModel == null)
            {
                return;
            }

            detailsBootStrapper.ViewModel.SelectedConfigValue = ViewModel.SelectedExtension;
            detailsBootStrapper.ViewModel.PhoneBooks = ViewModel.SpeedDialPhoneBooks;
            detailsBootStrapper.ViewModel.SIPExtensions = ViewModel.SIPExtensions;
        }

        void IHandle<SelectionChangedEvent>.Handle(SelectionChangedEvent message)
        {
            // Selection events from view models of another type are ignored.
            if (message.ViewModelType != ViewModel.GetType())
            {
                return;
            }

            ConfigValueChanged();
        }

        /// <summary>
        /// False when there is no view model or no Extensions list. Otherwise true if any
        /// extension's state is not Unchanged. For example, one new extension among three unchanged
        /// ones gives true. The setter discards its value.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                return ViewModel?.Extensions != null && ViewModel.Extensions.Any(m => m.ObjectState != ObjectState.Unchanged);
            }

            set
            {            }
        }

        #region World Design

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true and the designer created it. The
            // base disposal always runs.
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.Text = "SpeedDialPhoneBookExtensionListView";
        }

        #endregion
        #endregion
    }
}
