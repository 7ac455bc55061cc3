/*
 * Shows a list of setting keys with a detail panel for the selected key, each as a hosted view
 * model. On load it sets the employee and company, replays any layout deferred by SetLayoutData,
 * reapplies existing search text and creates the detail bootstrapper in the program's details
 * host. When the detail view loads, it receives the theme, a reference to the list view model and
 * the current selection. After that, each SelectionChangedEvent for this form's view model type
 * copies the selected key across while the details window is open.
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
    public class SettingKeyListView : WpfForm<SettingKeyListViewModel>, Caliburn.Micro.IHandle<SelectionChangedEvent>, ISupportLayoutSerialize
    {

        /// <summary>
        /// Hosts the detail view model. It is created on load only while still null, and created
        /// again by GetCustomToolWindowContent whenever the program has tool window content.
        /// </summary>
        protected WinformsCaliburnBootstrapper<SettingKeyDetailViewModel> detailsBootStrapper;
        /// <summary>
        /// Until this is set on load, SetLayoutData stores its input in layout instead of applying
        /// it.
        /// </summary>
        private bool bootStrapperIsReady = false;
        private string layout = null;
        private System.ComponentModel.IContainer components = null;

        public SettingKeyListView(Autofac.IContainer container) : base(container)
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
                detailsBootStrapper = new WinformsCaliburnBootstrapper<SettingKeyDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }


        }

        public string GetLayoutData()
        {
            // Returns an empty string when there is no view model or no layout stream. The stream
            // is read from its current position with the reader's default encoding.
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
            // Example: a layout passed before load is kept in layout and replayed by
            // OnBootStrapperViewLoaded. It is then encoded as UTF-8 and passed to SetLayout as a
            // MemoryStream. Blank input is dropped.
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
            // The details host is shown with AutoSize off and is returned in every case, even when
            // no new bootstrapper is created.
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;
            if (RadProgram.ToolWindowContent != null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<SettingKeyDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }

            return RadProgram.DetailsElementHost;
        }

        private void DetailsBootStrapperViewLoaded(object sender, EventArgs e)
        {
            // Runs as the detail view's ViewLoaded handler. It returns quietly if the bootstrapper
            // or its view model is missing.
            if(detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
                detailsBootStrapper.ViewModel.ListViewModel = ViewModel;
                detailsBootStrapper.ViewModel.TranslateNow();
                detailsBootStrapper.ViewModel.SelectedConfigValue = ViewModel.SelectedSettingKey;
            }

        }
       

        public override void DetailsViewDisplayed()
        {
            ConfigValueChanged();

        }


        public void ConfigValueChanged()
        {
            // Skips the update while the details window is closed. DetailsViewDisplayed also calls
            // this method, which gives another chance to copy the selection.
            if (!RadMain.Instance.DetailsWindowOpen)
            {
                return;
            }

            if (detailsBootStrapper?.ViewModel == null) { return; }

            detailsBootStrapper.ViewModel.SelectedConfigValue = ViewModel.SelectedSettingKey;


        }

        void Caliburn.Micro.IHandle<SelectionChangedEvent>.Handle(SelectionChangedEvent message)
        {
            // Ignores events whose view model type differs from this form's view model, so the
            // detail panel follows only this list's selection.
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
            this.Text = "UserSettingListView";
        }
    }

    
    
}
