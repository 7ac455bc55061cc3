/*
 * Hosts the template type list in a form and feeds a separate detail view, shown in the shared
 * details host, with the current selection. OnBootStrapperViewLoaded subscribes to events, applies
 * any layout that SetLayoutData stored before load, and replays the search text. It also creates
 * the detail bootstrapper if none exists. When the detail view loads, or a selection-changed event
 * for this view model type arrives, the selected template type and offer types are copied to the
 * detail view model.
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
    public partial class OfferTemplateTypeListView : WpfForm<OfferSystem.ViewModels.TemplateTypeListViewModel>, ISupportLayoutSerialize, IHandle<Events.SelectionChangedEvent>
    {
        /// <summary>
        /// Detail view bootstrapper bound to the shared details host. It is created on first load
        /// and replaced whenever GetCustomToolWindowContent finds tool window content.
        /// </summary>
        protected WpfWinforms.WinformsCaliburnBootstrapper<OfferSystem.ViewModels.Dialogs.TemplateTypeDetailViewModel> detailsBootStrapper;
        /// <summary>
        /// False until the hosted view has loaded; while false, SetLayoutData only stores its
        /// input.
        /// </summary>
        private bool bootStrapperIsReady = false;
        private string layout = null;

        public OfferTemplateTypeListView(IContainer container) : base(container)
        {

        }
        public override void WPF_LoadCompleted()
        {
            ViewModel.CompanyId = Helper.CurrentCompany;
            this.ViewModel.ShowLoadedEvent += ShowLoadTime;
            this.ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;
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
            // A search already entered in the main window is applied to this list once it has
            // loaded.
            var search = RadProgram.Search;
            if (!string.IsNullOrWhiteSpace(search))
            {
                RadProgram.Search = search;
                this.OnRefreshBySearchBox(search);
            }
            // Skipped when GetCustomToolWindowContent has already created the bootstrapper.
            if (detailsBootStrapper == null)
            {
                detailsBootStrapper = new WpfWinforms.WinformsCaliburnBootstrapper<OfferSystem.ViewModels.Dialogs.TemplateTypeDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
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
            // Layout given before load is kept for OnBootStrapperViewLoaded; a later call replaces
            // an earlier one.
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
                // True when the view model or its list is missing, or when any template type's
                // state is not Unchanged. A list of five unchanged items gives false.
                return ViewModel == null || ViewModel.TemplateTypes == null ? true : ViewModel.TemplateTypes.Any(x => x.ObjectState != WpfControls.Layout.ObjectState.Unchanged);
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
            // Each call with tool window content builds a new bootstrapper in place of the stored
            // one. It wires the new bootstrapper's load and key handlers and passes the offer
            // types straight away.
            if (RadProgram.ToolWindowContent != null)
            {
                detailsBootStrapper = new WpfWinforms.WinformsCaliburnBootstrapper<OfferSystem.ViewModels.Dialogs.TemplateTypeDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
                detailsBootStrapper.ViewModel.OfferTypes = ViewModel.OfferTypes;
            }

            return RadProgram.DetailsElementHost;
        }


        private void DetailsBootStrapperViewLoaded(object? sender, EventArgs e)
        {
            if (detailsBootStrapper?.ViewModel != null)
            {
                // The busy flag brackets the setup: theme, a back-reference to the list view
                // model, translation and the current selection are copied before the flag is
                // cleared.
                detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
                detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
                detailsBootStrapper.ViewModel.ListViewModel = ViewModel;
                detailsBootStrapper.ViewModel.TranslateNow();
                detailsBootStrapper.ViewModel.SelectedTemplateType = ViewModel.SelectedTemplateType;
                detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
                detailsBootStrapper.ViewModel.OfferTypes = ViewModel.OfferTypes;
            }
        }

        public override void DetailsViewDisplayed()
        {
            this.SelectionChanged();
        }

        public void SelectionChanged()
        {
            // Nothing is pushed while the details window is closed. DetailsViewDisplayed calls
            // back in once the window opens, so the selection catches up then.
            if (!RadMain.Instance.DetailsWindowOpen)
            {
                return;
            }
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
                detailsBootStrapper.ViewModel.SelectedTemplateType = ViewModel.SelectedTemplateType;
                detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
                detailsBootStrapper.ViewModel.OfferTypes = ViewModel.OfferTypes;
            }
        }

        public override void TranslateNow()
        {
            base.TranslateNow();
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.TranslateNow();
            }
        }

        public void Handle(Events.SelectionChangedEvent message)
        {
            // Selection events for other view model types are ignored, so only this list's
            // selection reaches its detail view.
            if (message.ViewModelType != ViewModel.GetType()) return;

            this.SelectionChanged();
        }
    }
}
