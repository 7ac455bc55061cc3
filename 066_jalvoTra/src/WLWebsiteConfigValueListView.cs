/*
 * Works like the summary list form but adds a details pane: a second bootstrapper hosts a details
 * view model in RadProgram.DetailsElementHost. When that details view loads, it receives the list
 * view model's configs, theme, the list view model itself and the current selection. Afterwards,
 * SelectionChangedEvent messages for this form's view model type, and the details view being
 * displayed, both copy the selection into the details view model, but only while the details
 * window is open. Layout text is deferred until load and applied then, as in the other list form.
 */
using Autofac;
using Caliburn.Micro;
using CustomerContracts.ViewModels;
using Events;
using Events.Delegates;
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using Telerik.WinControls.UI.Docking;
using WpfWinforms;
using WhitelabelsWPF.ViewModels;
using System.Data;

namespace jalvoTra
{
    public class WLWebsiteConfigValueListView : WpfForm<WLWebsiteConfigValueListViewModel>,  ISupportLayoutSerialize, IHandle<SelectionChangedEvent>
    {
        /// <summary>
        /// Null until the form loads or tool window content is requested; handlers check it for
        /// null before using its view model.
        /// </summary>
        protected WinformsCaliburnBootstrapper<WLWebsiteConfigValueDetailsViewModel> detailsBootStrapper;

        private System.ComponentModel.IContainer components = null;

        public WLWebsiteConfigValueListView(IContainer container) 
            : base(container)
        {
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();

            EventSender.Subscribe(this);

            if (ViewModel != null)
            {
                // The view model receives the logged-in user's ID and the current company before
                // the theme, layout or search are applied.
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

            // Unlike the summary list form, no refresh runs here before the search is reapplied.
            var search = RadProgram.Search;
            if (!string.IsNullOrWhiteSpace(search))
            {
                RadProgram.Search = search;
                OnRefreshBySearchBox(search);
            }
            // Creates the details host only if GetCustomToolWindowContent has not already done so,
            // so loading does not replace an existing details view.
            if (detailsBootStrapper == null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<WLWebsiteConfigValueDetailsViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }
        }

        public string GetLayoutData()
        {
            var layoutData = "";
            if (ViewModel != null)
            {
                var data = ViewModel.GetLayout();
                if (data != null)
                {
                    StreamReader reader = new StreamReader(data);
                    layoutData = reader.ReadToEnd();
                }
            }
            return layoutData;
        }

        private bool bootStrapperIsReady = false;
        private string layout = null;
        /// <summary>
        /// Before load, only stores the text (the latest call wins); after load, non-blank text
        /// goes to the view model as a UTF-8 memory stream.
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
                var byteArray = Encoding.UTF8.GetBytes(layoutData);
                var stream = new MemoryStream(byteArray);
                ViewModel.SetLayout(stream);
            }
        }

        /// <summary>
        /// Makes the details host visible with fixed sizing and returns it; whenever
        /// ToolWindowContent is non-null, a new bootstrapper replaces any existing one, even one
        /// created during load.
        /// </summary>
        public override System.Windows.Forms.Control GetCustomToolWindowContent()
        {
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;

            if (RadProgram.ToolWindowContent != null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<WLWebsiteConfigValueDetailsViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }

            return RadProgram.DetailsElementHost;
        }

        /// <summary>
        /// Runs when the details view has loaded; it shares the list's configs, theme and view
        /// model, translates, and only then assigns the current selection.
        /// </summary>
        private void DetailsBootStrapperViewLoaded(object sender, EventArgs e)
        {
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.WLConfigs = ViewModel.WLConfigs;
                detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
                detailsBootStrapper.ViewModel.ListViewModel = ViewModel;
                detailsBootStrapper.ViewModel.TranslateNow();
                detailsBootStrapper.ViewModel.SelectedConfigValue = ViewModel.SelectedConfigValue;
            }
        }

        /// <summary>
        /// Displaying the details view pushes the current selection into it straight away.
        /// </summary>
        public override void DetailsViewDisplayed()
        {
            ConfigValueChanged();
        }

        /// <summary>
        /// Does nothing unless the details window is open and the details view model exists;
        /// otherwise it copies the list's selected config value into the details view model.
        /// </summary>
        public void ConfigValueChanged()
        {
            if (!RadMain.Instance.DetailsWindowOpen)
                return;

            if (detailsBootStrapper?.ViewModel == null)
                return;

            detailsBootStrapper.ViewModel.SelectedConfigValue = ViewModel.SelectedConfigValue;
        }

        void IHandle<SelectionChangedEvent>.Handle(SelectionChangedEvent message)
        {
            // Messages raised for other view model types are ignored, so only selections in this
            // list update the details pane.
            if (message.ViewModelType != ViewModel.GetType())
                return;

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
            this.Text = "WLWebsiteConfigValueListView";
        }
    }
}
