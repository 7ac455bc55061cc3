/*
 * Shows the appointment status list with a details pane in RadProgram.DetailsElementHost, run by a
 * second bootstrapper for AppointmentStatusDetailViewModel. Layout text given before the main view
 * has loaded is kept in a field and applied in OnBootStrapperViewLoaded. When the details view
 * loads it is linked to the list view model; later, SelectionChangedEvent messages copy the
 * selected status into it, but only while the details window is open. Language changes retranslate
 * the details pane, and a close request from the list view model closes the form.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using WpfControls;
using WpfWinforms;

namespace jalvoTra
{
    public partial class AppointmentStatusListView : WpfForm<Leads.ViewModels.AppointmentStatusListViewModel>, ISupportLayoutSerialize, Caliburn.Micro.IHandle<Events.SelectionChangedEvent>, Caliburn.Micro.IHandle<Events.LanguageChanged>
    {
        /// <summary>
        /// Null until created, so every use checks it; built in OnBootStrapperViewLoaded when still
        /// null and rebuilt in GetCustomToolWindowContent whenever tool window content exists.
        /// </summary>
        protected WinformsCaliburnBootstrapper<Leads.ViewModels.Dialogs.AppointmentStatusDetailViewModel> detailsBootStrapper = null; 
        
        private bool bootStrapperIsReady = false;
        private string layout = null;

        public AppointmentStatusListView(Autofac.IContainer container) : base(container) { }

        #region DataFetching and setup

        public override void WPF_LoadCompleted()
        {
            // The company and both event handlers are set before the base load step runs.
            this.ViewModel.CompanyId = Helper.CurrentCompany;
            (this.ViewModel as CommonListViewModel).ShowLoadedEvent += ShowLoadTime;
            (this.ViewModel as CommonListViewModel).CloseProgramEvent += ViewModel_CloseProgramEvent;
            base.WPF_LoadCompleted();
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            this.EventSender.Subscribe(this);

            this.OnThemeChanged();
            // Set before applying the stored layout, otherwise SetLayoutData would store it again
            // instead of applying it.
            this.bootStrapperIsReady = true;

            if (!string.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }

            this.OnThemeChanged();
            // A search already in the search box is rerun on the freshly loaded list.
            var searchText = RadProgram.Search;
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                RadProgram.Search = searchText;
                this.OnRefreshBySearchBox(searchText);
            }

            // Only the first load creates the details bootstrapper; its handlers are attached
            // after DisplayView.
            if (detailsBootStrapper == null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<Leads.ViewModels.Dialogs.AppointmentStatusDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }
        }

        #endregion

        #region Functions

        public string GetLayoutData()
        {
            var layout = "";
            // Empty string when there is no view model or no layout stream.
            if (this.ViewModel != null && (this.ViewModel as CommonListViewModel).GetLayout() is Stream LayoutStream)
            {
                var reader = new System.IO.StreamReader(LayoutStream);
                layout = reader.ReadToEnd();
            }
            return layout;
        }

        public void SetLayoutData(string layoutData)
        {
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
                return;
            }

            // Null or whitespace-only layout text is ignored.
            if (this.ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                var bytes = Encoding.UTF8.GetBytes(layoutData);
                var stream = new System.IO.MemoryStream(bytes);
                (this.ViewModel as CommonListViewModel).SetLayout(stream);
            }
        }

        public override bool HasChanges
        {
            // True when any appointment status has an ObjectState other than Unchanged, e.g.
            // statuses [Unchanged, Modified] give true; false with no view model. The setter
            // discards its value.
            get => this.ViewModel?.AppointmentStatuses.Any(m => m.ObjectState != WpfControls.Layout.ObjectState.Unchanged) ?? false;
            set
            {
            }
        }
        #endregion

        #region DetailsWindow
        public override System.Windows.Forms.Control GetCustomToolWindowContent()
        {
            this.RadProgram.DetailsElementHost.Visible = true;
            this.RadProgram.DetailsElementHost.AutoSize = false;
            // Each call with non-null ToolWindowContent replaces the details bootstrapper; the
            // host control is returned in either case.
            if (this.RadProgram.ToolWindowContent != null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<Leads.ViewModels.Dialogs.AppointmentStatusDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += this.mdiChild_KeyDown_Input;
            }

            return RadProgram.DetailsElementHost;
        }

        private void DetailsBootStrapperViewLoaded(object sender, System.EventArgs e)
        {
            if (detailsBootStrapper?.ViewModel != null)
            {
                // The list view model is linked and translation runs before the selected status is
                // copied, all inside the busy indicator.
                detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
                detailsBootStrapper.ViewModel.TelerikTheme = this.ViewModel.TelerikTheme;
                detailsBootStrapper.ViewModel.ListViewModel = this.ViewModel;
                detailsBootStrapper.ViewModel.TranslateNow();
                detailsBootStrapper.ViewModel.SelectedAppointmentStatus = this.ViewModel.SelectedAppointmentStatus;
                detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }

        public override void DetailsViewDisplayed()
        {
            SelectionChanged();
        }

        public void SelectionChanged()
        {
            // While the details window is closed nothing is copied; DetailsViewDisplayed calls
            // this when it opens so the pane catches up.
            if (!RadMain.Instance.DetailsWindowOpen)
                return;

            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
                detailsBootStrapper.ViewModel.SelectedAppointmentStatus = this.ViewModel.SelectedAppointmentStatus;
                detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }

        #endregion

        #region ViewModel
        private void ViewModel_CloseProgramEvent()
        {
            this.Close();
        }

        #endregion

        #region IEventHandling
        void Caliburn.Micro.IHandle<Events.SelectionChangedEvent>.Handle(Events.SelectionChangedEvent message)
        {
            // Compares exact runtime types, so selection events from other view model types are
            // ignored.
            if (message.ViewModelType != this.ViewModel.GetType())
                return;
            this.SelectionChanged();
        }

        void Caliburn.Micro.IHandle<Events.LanguageChanged>.Handle(Events.LanguageChanged message)
        {
            this.Translate();
        }

        #endregion

        #region translate
        /// <summary>
        /// Only the details pane is retranslated here.
        /// </summary>
        public virtual void Translate()
        {
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.TranslateNow();
            }
        }


        #endregion

    }
}
