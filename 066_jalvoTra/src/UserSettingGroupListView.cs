/*
 * Shows a list of user setting groups with a detail panel for the selected group, each as a hosted
 * view model. On load it sets the employee and company, replays any layout deferred by
 * SetLayoutData, reapplies existing search text and creates the detail bootstrapper in the
 * program's details host. When the detail view loads, it receives the theme, the list view model
 * and the selected group. After that, each SelectionChangedEvent for this form's view model type
 * copies the selection across while the details window is open.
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
    public class UserSettingGroupListView : WpfForm<UserSettingGroupListViewModel>, Caliburn.Micro.IHandle<SelectionChangedEvent>, ISupportLayoutSerialize
    {

        /// <summary>
        /// Hosts the detail view model. It is created on load only while still null, and created
        /// again by GetCustomToolWindowContent whenever the program has tool window content.
        /// </summary>
        protected WinformsCaliburnBootstrapper<UserSettingGroupDetailViewModel> detailsBootStrapper;
        /// <summary>
        /// Guards SetLayoutData. Before the hosted view loads, layouts are stored in layout rather
        /// than sent to the view model.
        /// </summary>
        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Holds the last layout given before load, and is cleared once replayed.
        /// </summary>
        private string layout = null;
        private System.ComponentModel.IContainer components = null;

        public UserSettingGroupListView(Autofac.IContainer container) : base(container)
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
                detailsBootStrapper = new WinformsCaliburnBootstrapper<UserSettingGroupDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }


        }

        public string GetLayoutData()
        {
            // Returns an empty string when there is no view model or no layout stream. Otherwise
            // it returns the text from the stream's current position to its end.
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
            // Example: a layout passed before load waits in layout until OnBootStrapperViewLoaded
            // replays it. It then goes to SetLayout as a UTF-8 MemoryStream. Blank text is
            // skipped.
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
            // The host is shown with AutoSize off and returned in every case. A new bootstrapper
            // is built only when tool window content exists.
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;
            if (RadProgram.ToolWindowContent != null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<UserSettingGroupDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }

            return RadProgram.DetailsElementHost;
        }

        private void DetailsBootStrapperViewLoaded(object sender, EventArgs e)
        {
            // Handles ViewLoaded for the detail view. It passes the theme, the list view model and
            // the selected group, and translates in between.
            if(detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
                detailsBootStrapper.ViewModel.ListViewModel = ViewModel;
                detailsBootStrapper.ViewModel.TranslateNow();
                detailsBootStrapper.ViewModel.SelectedConfigValue = ViewModel.SelectedUserSettingGroup;
            }

        }
       

        public override void DetailsViewDisplayed()
        {
            ConfigValueChanged();

        }


        public void ConfigValueChanged()
        {
            // No update happens while the details window is closed. DetailsViewDisplayed calls
            // this method too, which gives another chance to copy the selection.
            if (!RadMain.Instance.DetailsWindowOpen)
            {
                return;
            }

            if (detailsBootStrapper?.ViewModel == null) { return; }

            detailsBootStrapper.ViewModel.SelectedConfigValue = ViewModel.SelectedUserSettingGroup;


        }

        void Caliburn.Micro.IHandle<SelectionChangedEvent>.Handle(SelectionChangedEvent message)
        {
            // Events for other view model types are ignored, so only this form's selection reaches
            // the detail panel.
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
            this.Text = "UserSettingGroupListView";
        }
    }

    
    
}
