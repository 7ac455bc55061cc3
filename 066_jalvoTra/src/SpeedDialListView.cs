/*
 * Hosts the speed-dial list as a WPF view in a WinForms form and keeps a detail view model in the
 * shared details host showing the selected speed dial and the phone books. On load it subscribes
 * to events, gives the list the logged-in user's ID and current company, applies any early layout,
 * reapplies a non-blank search from RadProgram and creates the detail bootstrapper. After the
 * detail view loads, ConfigValueChanged copies the selection and phone books across on matching
 * selection events and when the details window opens. HasChanges reports whether any speed dial
 * has a state other than Unchanged.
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
using elbeLix;
using Events.Delegates;
using Events.Errors;
using Caliburn.Micro;

namespace jalvoTra
{
    public class SpeedDialListView : WpfForm<SpeedDialListViewModel>, ISupportLayoutSerialize,
        IHandle<SelectionChangedEvent>
    {
        /// <summary>
        /// Detail bootstrapper in RadProgram.DetailsElementHost. Both places that create it skip
        /// creation when it already exists, so there is at most one per form.
        /// </summary>
        protected WinformsCaliburnBootstrapper<SpeedDialDetailViewModel> detailsBootStrapper;
        /// <summary>
        /// Stays false until the list view has loaded. Until then SetLayoutData only stores its
        /// argument.
        /// </summary>
        bool bootStrapperIsReady = false;
        /// <summary>
        /// Last layout received before load. It is cleared after being replayed.
        /// </summary>
        string layout = null;
        private System.ComponentModel.IContainer components = null;

        public SpeedDialListView(IContainer container) : base(container)
        {

        }

        /// <summary>
        /// bootStrapperIsReady is set before the held layout is replayed, so SetLayoutData applies
        /// it instead of storing it again.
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
            // Blank or null text is skipped.
            var search = RadProgram.Search;
            if (!string.IsNullOrWhiteSpace(search))
            {
                RadProgram.Search = search;
                OnRefreshBySearchBox(search);
            }

            if (detailsBootStrapper == null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<SpeedDialDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }
        }


        /// <summary>
        /// Reads the view model's layout stream to its end as text. Returns an empty string when
        /// there is no view model or no stream.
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
        /// Before load it stores the text, replacing any earlier value. After load it ignores blank
        /// text and passes the rest to ViewModel.SetLayout as a UTF-8 memory stream.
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
        /// Shows the shared details host at a fixed size and returns it. A detail bootstrapper is
        /// built only when ToolWindowContent is set and none exists yet, so repeated calls keep the
        /// same detail view.
        /// </summary>
        public override System.Windows.Forms.Control GetCustomToolWindowContent()
        {
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;

            if (RadProgram.ToolWindowContent != null && detailsBootStrapper == null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<SpeedDialDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }

            return RadProgram.DetailsElementHost;
        }

        /// <summary>
        /// Translation runs before the selected speed dial and the phone books are assigned.
        /// </summary>
        private void DetailsBootStrapperViewLoaded(object sender, EventArgs e)
        {
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
                detailsBootStrapper.ViewModel.ListViewModel = ViewModel;
                detailsBootStrapper.ViewModel.TranslateNow();

                detailsBootStrapper.ViewModel.SelectedConfigValue = ViewModel.SelectedSpeedDial;
                detailsBootStrapper.ViewModel.PhoneBooks = ViewModel.PhoneBooks;
            }
        }

        public override void DetailsViewDisplayed()
        {
            ConfigValueChanged();
        }

        /// <summary>
        /// Returns while the details window is closed or the detail view model does not exist yet.
        /// Otherwise it copies the phone books first and then the selected speed dial.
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

            detailsBootStrapper.ViewModel.PhoneBooks = ViewModel.PhoneBooks;
            detailsBootStrapper.ViewModel.SelectedConfigValue = ViewModel.SelectedSpeedDial;
        }

        void IHandle<SelectionChangedEvent>.Handle(SelectionChangedEvent message)
        {
            // Events from view models of another type are ignored.
            if (message.ViewModelType != ViewModel.GetType())
            {
                return;
            }

            ConfigValueChanged();
        }

        /// <summary>
        /// False when there is no view model or no SpeedDials list. Otherwise true if any entry is
        /// not Unchanged. For example, one changed entry out of five gives true. The setter ignores
        /// assignments.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                return ViewModel?.SpeedDials != null && ViewModel.SpeedDials.Any(m => m.ObjectState != ObjectState.Unchanged);
            }

            set
            {
            }
        }

        #region World Design

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose and only when the designer
            // created it. The base disposal always runs.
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
            this.Text = "SpeedDialListView";
        }

        #endregion
        #endregion
    }
}
