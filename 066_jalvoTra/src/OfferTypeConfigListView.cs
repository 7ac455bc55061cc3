/*
 * Hosts the offer type configuration list in a form and keeps a detail view in the shared details
 * host in step with its selection. OnBootStrapperViewLoaded subscribes to events, applies layout
 * that SetLayoutData stored before the view loaded, and replays the main search text. It also
 * creates the detail bootstrapper if none exists yet. The detail view model receives the selected
 * configuration and the offer types when it loads, when the details window is shown, and on
 * selection events for this view model type.
 */
using Autofac;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Caliburn.Micro;
using WpfControls;

namespace jalvoTra
{
    public partial class OfferTypeConfigListView : WpfForm<OfferSystem.ViewModels.OfferTypeConfigListViewModel>, ISupportLayoutSerialize, IHandle<Events.SelectionChangedEvent>
    {
        /// <summary>
        /// Bootstrapper for the detail view; GetCustomToolWindowContent replaces it whenever tool
        /// window content exists.
        /// </summary>
        protected WpfWinforms.WinformsCaliburnBootstrapper<OfferSystem.ViewModels.Dialogs.OfferTypeConfigDetailViewModel> detailsBootStrapper;
        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Pending layout text, applied and cleared once the hosted view has loaded.
        /// </summary>
        private string layout = null;

        public OfferTypeConfigListView(IContainer container) : base(container)
        {

        }
        public override void WPF_LoadCompleted()
        {
            ViewModel.CompanyId = Helper.CurrentCompany;
            this.ViewModel.ShowLoadedEvent += ShowLoadTime;
            this.ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;
            // The company id and the load-time and close handlers are set before the base load
            // logic runs.
            base.WPF_LoadCompleted();
        }
        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender.Subscribe(this);
            this.OnThemeChanged();
            bootStrapperIsReady = true;
            if (!string.IsNullOrWhiteSpace(layout))
            {
                this.SetLayoutData(layout);
                layout = null;
            }
            this.OnThemeChanged();
            var search = RadProgram.Search;
            if (!string.IsNullOrWhiteSpace(search))
            {
                RadProgram.Search = search;
                this.OnRefreshBySearchBox(search);
            }
            // Left as is if GetCustomToolWindowContent has already built one.
            if (detailsBootStrapper == null)
            {
                detailsBootStrapper = new WpfWinforms.WinformsCaliburnBootstrapper<OfferSystem.ViewModels.Dialogs.OfferTypeConfigDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }
        }

        public string GetLayoutData()
        {
            string output = "";
            if (ViewModel != null)
            {
                Stream stream = ViewModel.GetLayout();
                if (stream != null)
                {
                    StreamReader sr = new StreamReader(stream);
                    output = sr.ReadToEnd();
                }
            }
            return output;
        }

        public void SetLayoutData(string layoutData)
        {
            // Early calls only store the text; the last stored value wins and is applied on load.
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
                return;
            }
            // Blank text leaves the current layout untouched. Otherwise the text is passed to the
            // view model as a UTF-8 byte stream.
            if (ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                var configBytes = Encoding.UTF8.GetBytes(layoutData);
                var stream = new MemoryStream(configBytes);
                ViewModel.SetLayout(stream);
            }
        }

        public override bool HasChanges
        {
            get
            {
                // A missing view model or list reads as changed; otherwise this is true if any
                // configuration is in a state other than Unchanged.
                return ViewModel == null || ViewModel.OfferTypeConfigs == null ? true : ViewModel.OfferTypeConfigs.Any(x => x.ObjectState != WpfControls.Layout.ObjectState.Unchanged);
            }
            set { }
        }

        private void ViewModel_CloseProgramEvent()
        {
            Close();
        }

        public override Control? GetCustomToolWindowContent()
        {
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;
            // A new bootstrapper replaces the stored one each time tool window content is present.
            // Its data arrives later in DetailsBootStrapperViewLoaded.
            if (RadProgram.ToolWindowContent != null)
            {
                detailsBootStrapper = new WpfWinforms.WinformsCaliburnBootstrapper<OfferSystem.ViewModels.Dialogs.OfferTypeConfigDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }
            return RadProgram.DetailsElementHost;
        }

        private void DetailsBootStrapperViewLoaded(object? sender, EventArgs e)
        {
            if (detailsBootStrapper?.ViewModel != null)
            {
                // The busy flag stays set while the theme, list back-reference, translation,
                // selected configuration and offer types are copied.
                detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
                detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
                detailsBootStrapper.ViewModel.ListViewModel = ViewModel;
                detailsBootStrapper.ViewModel.TranslateNow();
                detailsBootStrapper.ViewModel.SelectedOfferTypeConfig = ViewModel.SelectedOfferTypeConfig;
                detailsBootStrapper.ViewModel.OfferTypes = ViewModel.OfferTypes;
                detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }

        public override void DetailsViewDisplayed()
        {
            this.SelectionChanged();
        }

        public void SelectionChanged()
        {
            // Skipped while the details window is closed; DetailsViewDisplayed runs this again
            // once the window is shown.
            if (!RadMain.Instance.DetailsWindowOpen)
            {
                return;
            }
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
                detailsBootStrapper.ViewModel.SelectedOfferTypeConfig = ViewModel.SelectedOfferTypeConfig;
                detailsBootStrapper.ViewModel.OfferTypes = ViewModel.OfferTypes;
                detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }

        public override void TranslateNow()
        {
            base.TranslateNow();
            // Forwards translation to the detail view when its view model exists.
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.TranslateNow();
            }
        }

        public void Handle(Events.SelectionChangedEvent message)
        {
            // Only events raised for this list's view model type update the detail view.
            if (message.ViewModelType != ViewModel.GetType()) return;

            this.SelectionChanged();
        }
    }
}
