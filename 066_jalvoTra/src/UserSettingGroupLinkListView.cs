/*
 * Shows a list of links between user settings and groups, with a detail panel for the selected
 * link, each as a hosted view model. On load it sets the employee and company, replays any layout
 * deferred by SetLayoutData, reapplies existing search text and creates the detail bootstrapper in
 * the program's details host. The detail view model takes the theme, the list view model, the
 * selected link and the list's Settings and Groups. Each matching SelectionChangedEvent copies the
 * selection and both collections again while the details window is open.
 */
using Events;
using Events.Common;
using Events.Delegates;
using zalmenix.OCH.View;
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Telerik.Pivot.Core;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Translations;
using WpfWinforms;
using UserSettingsWPF.ViewModels;
using Autofac;
using System.Drawing;



namespace jalvoTra
{
    public class UserSettingGroupLinkListView : WpfForm<UserSettingGroupLinkListViewModel>, Caliburn.Micro.IHandle<SelectionChangedEvent>, ISupportLayoutSerialize
    {

        /// <summary>
        /// Hosts the detail view model. It is created on load only while still null, and created
        /// again by GetCustomToolWindowContent whenever the program has tool window content.
        /// </summary>
        protected WinformsCaliburnBootstrapper<UserSettingGroupLinkDetailViewModel> detailsBootStrapper;
        /// <summary>
        /// While false, SetLayoutData parks its input in layout. It becomes true only after the
        /// hosted view has loaded.
        /// </summary>
        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Keeps only the last layout given before load, and is reset to null after it is replayed.
        /// </summary>
        private string layout = null;
        private System.ComponentModel.IContainer components = null;

        public UserSettingGroupLinkListView(Autofac.IContainer container) : base(container)
        {
           
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();

            EventSender.Subscribe(this);
            if (ViewModel != null)
            {
                ViewModel.EmployeeId = Helper.loginResult.UserLogin.ID;
                ViewModel.CompanyId = Helper.CurrentCompany;

                ViewModel.ShowLoadedEvent += ShowLoadTime;            }

            this.OnThemeChanged();
            bootStrapperIsReady = true;

            if (!string.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }

            this.OnThemeChanged();

            // Non-blank text already in the program's search box is written back and used to
            // refresh the list.
            string searchText = RadProgram.Search;
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                RadProgram.Search = searchText;
                OnRefreshBySearchBox(searchText);
            }

            if (detailsBootStrapper == null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<UserSettingGroupLinkDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }


        }

        public string GetLayoutData()
        {
            // Returns "" when there is no view model or the view model returns no stream.
            // Otherwise it returns the stream's remaining text.
            string result = "";
            if (ViewModel != null)
            {
                Stream layoutStream = ViewModel.GetLayout();
                if(layoutStream != null)
                {
                    StreamReader reader = new StreamReader(layoutStream);
                    result = reader.ReadToEnd();
                }
                
            }
            return result;
        }

        public void SetLayoutData(string layoutData)
        {
            // Example: a call made before load only stores the text. OnBootStrapperViewLoaded
            // calls this method again after setting the flag, and the text then reaches SetLayout
            // as UTF-8 bytes in a MemoryStream. Whitespace-only input is ignored.
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
                return;
            }

            if (ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                byte[] layoutDataByte = Encoding.UTF8.GetBytes(layoutData);
                MemoryStream memoryStream = new MemoryStream(layoutDataByte);
                ViewModel.SetLayout(memoryStream);
            }
        }

        public override System.Windows.Forms.Control GetCustomToolWindowContent()
        {
            // The host is always made visible with AutoSize off and returned, whether or not a new
            // bootstrapper is built.
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;
            if (RadProgram.ToolWindowContent != null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<UserSettingGroupLinkDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }

            return RadProgram.DetailsElementHost;
        }

        private void DetailsBootStrapperViewLoaded(object sender, EventArgs e)
        {
            // Handles ViewLoaded for the detail view. Besides the selection, it also passes the
            // Settings and Groups collections the detail panel works with.
            if(detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
                detailsBootStrapper.ViewModel.ListViewModel = ViewModel;
                detailsBootStrapper.ViewModel.TranslateNow();
                detailsBootStrapper.ViewModel.SelectedConfigValue = ViewModel.SelectedUserSettingGroupLink;
                detailsBootStrapper.ViewModel.Settings = ViewModel.Settings;
                detailsBootStrapper.ViewModel.Groups = ViewModel.Groups;
            }

        }
       

        public override void DetailsViewDisplayed()
        {
            ConfigValueChanged();

        }


        public void ConfigValueChanged()
        {
            // Returns without change while the details window is closed. DetailsViewDisplayed
            // calls this method as well, which gives another chance to push the selection.
            if (!RadMain.Instance.DetailsWindowOpen)
            {
                return;
            }

            if (detailsBootStrapper?.ViewModel == null) { return; }

            // The selection, Settings and Groups are copied together on every update, so the panel
            // gets all three from the list view model at once.
            detailsBootStrapper.ViewModel.SelectedConfigValue = ViewModel.SelectedUserSettingGroupLink;
            detailsBootStrapper.ViewModel.Settings = ViewModel.Settings;
            detailsBootStrapper.ViewModel.Groups = ViewModel.Groups;


        }

        void Caliburn.Micro.IHandle<SelectionChangedEvent>.Handle(SelectionChangedEvent message)
        {
            // Only events raised for this form's view model type reach ConfigValueChanged.
            if (message.ViewModelType != ViewModel.GetType())
            {
                return;
            }

            ConfigValueChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Text = "UserSettingGroupLinkListView";
        }
    }

    
    
}
