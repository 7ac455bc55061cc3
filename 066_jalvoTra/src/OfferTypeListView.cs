/*
 * Hosts the offer type list in a form and shows the selected offer type in a detail view inside
 * the shared details host. Layout passed to SetLayoutData before the hosted view loads is kept and
 * applied in OnBootStrapperViewLoaded. That method also subscribes to events, applies the main
 * search text and creates the detail bootstrapper when none exists. Selection reaches the detail
 * view model when it loads, when the details window is displayed, and on selection events for this
 * view model type.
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
    public partial class OfferTypeListView : WpfForm<OfferSystem.ViewModels.OfferTypeListViewModel>, ISupportLayoutSerialize, IHandle<Events.SelectionChangedEvent>
    {
        /// <summary>
        /// Created in OnBootStrapperViewLoaded if still null, and rebuilt by
        /// GetCustomToolWindowContent whenever tool window content exists.
        /// </summary>
        protected WpfWinforms.WinformsCaliburnBootstrapper<OfferSystem.ViewModels.Dialogs.OfferTypeDetailViewModel> detailsBootStrapper;
        /// <summary>
        /// Gate for SetLayoutData: while false, layout text is only stored.
        /// </summary>
        private bool bootStrapperIsReady = false;
        private string layout = null;

        public OfferTypeListView(IContainer container) : base(container)
        {

        }
        public override void WPF_LoadCompleted()
        {
            ViewModel.CompanyId = Helper.CurrentCompany;
            this.ViewModel.ShowLoadedEvent += ShowLoadTime;
            this.ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;
            base.WPF_LoadCompleted();
        }
        /// <summary>
        /// The theme is applied, then any stored layout, then the theme again, so the layout is
        /// followed by a fresh theme pass.
        /// </summary>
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
            if (detailsBootStrapper == null)
            {
                detailsBootStrapper = new WpfWinforms.WinformsCaliburnBootstrapper<OfferSystem.ViewModels.Dialogs.OfferTypeDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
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
            // Before load the text is parked in the field; a second early call replaces the first.
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
                return;
            }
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
                // Reports changes when the view model or its offer types are missing, or when any
                // offer type has a state other than Unchanged. If all items are Unchanged, the
                // result is false.
                return ViewModel == null || ViewModel.OfferTypes == null ? true : ViewModel.OfferTypes.Any(x => x.ObjectState != WpfControls.Layout.ObjectState.Unchanged);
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
            // Each call with content present swaps in a new bootstrapper and wires its handlers.
            // The selected item is passed later in DetailsBootStrapperViewLoaded.
            if (RadProgram.ToolWindowContent != null)
            {
                detailsBootStrapper = new WpfWinforms.WinformsCaliburnBootstrapper<OfferSystem.ViewModels.Dialogs.OfferTypeDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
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
                // While the busy flag is set, the detail view model gets the theme, a link to this
                // list's view model, translations and the current selection.
                detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
                detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
                detailsBootStrapper.ViewModel.ListViewModel = ViewModel;
                detailsBootStrapper.ViewModel.TranslateNow();
                detailsBootStrapper.ViewModel.SelectedOfferType = ViewModel.SelectedOfferType;
                detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }

        public override void DetailsViewDisplayed()
        {
            this.SelectionChanged();
        }

        public void SelectionChanged()
        {
            // No update happens while the details window is closed. DetailsViewDisplayed calls
            // this when the window opens, so the detail view catches up then.
            if (!RadMain.Instance.DetailsWindowOpen)
            {
                return;
            }
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
                detailsBootStrapper.ViewModel.SelectedOfferType = ViewModel.SelectedOfferType;
                detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }

        public override void TranslateNow()
        {
            base.TranslateNow();
            // Translation is passed on to the detail view if its view model exists.
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.TranslateNow();
            }
        }

        public void Handle(Events.SelectionChangedEvent message)
        {
            // Events from other view model types are dropped, so selection in other lists does not
            // change this detail view.
            if (message.ViewModelType != ViewModel.GetType()) return;

            this.SelectionChanged();
        }
    }
}
