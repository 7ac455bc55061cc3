/*
 * Shows a consultant list in a WPF form and keeps a detail pane in step with the selected
 * consultant. WPF_LoadCompleted gives the view model the company and event handlers;
 * OnBootStrapperViewLoaded then subscribes to events, replays a layout parked by SetLayoutData,
 * reruns a pending search and builds the detail bootstrapper if none exists. Selection events and
 * the detail window opening both route through SelectionChanged, and language changes retranslate
 * the detail view model.
 */
using Autofac;
using Events;
using Leads.ViewModels;
using Leads.ViewModels.Dialogs;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WebOrderModel;
using WpfControls;
using WpfWinforms;

namespace jalvoTra
{
    public partial class ConsultantListView : WpfForm<ConsultantListViewModel>, ISupportLayoutSerialize, Caliburn.Micro.IHandle<SelectionChangedEvent>,
                                        Caliburn.Micro.IHandle, Caliburn.Micro.IHandle<LanguageChanged>
    {
        protected WinformsCaliburnBootstrapper<ConsultantDetailViewModel> detailsBootStrapper;
        public ConsultantListView(Autofac.IContainer container) : base(container) { }
        
        private bool bootStrapperIsReady = false;
        public override void WPF_LoadCompleted()
        {
            // Done before the base call, so these are in place by the time base.WPF_LoadCompleted
            // runs.
            ViewModel.CompanyId = Helper.CurrentCompany;

            ViewModel.ShowLoadedEvent += ShowLoadTime;
            ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;
            base.WPF_LoadCompleted();
        }
        private string layout = null;

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender.Subscribe(this);
            
            this.OnThemeChanged();
            // Must be set before the replay below, or SetLayoutData would park the layout again
            // instead of applying it.
            bootStrapperIsReady = true;
            if (!String.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }

            this.OnThemeChanged();

            string search = RadProgram.Search;
            if (!String.IsNullOrWhiteSpace(search))
            {
                RadProgram.Search = search;
                OnRefreshBySearchBox(search);
            }

            // Created only if none exists; GetCustomToolWindowContent may later replace it with a
            // new one.
            if(detailsBootStrapper == null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<ConsultantDetailViewModel>(
                    RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }
        }
        /// <summary>
        /// Returns an empty string without a view model or layout stream; otherwise reads from the
        /// stream's current position to its end.
        /// </summary>
        public string GetLayoutData()
        {
            string layoutString = "";
            if (ViewModel != null)
            {
                Stream layoutData = ViewModel.GetLayout();
                if (layoutData != null)
                {
                    StreamReader streamReader = new StreamReader(layoutData);
                    layoutString = streamReader.ReadToEnd();
                }
            }

            return layoutString;
        }
        /// <summary>
        /// Before load the argument, even null or blank, overwrites the parked layout; after load
        /// blank text is skipped and other text becomes a UTF-8 stream, so "xyz" is passed as 3
        /// bytes.
        /// </summary>
        public void SetLayoutData(string layoutData)
        {
            if (!bootStrapperIsReady)
                layout = layoutData;
            else if (ViewModel != null && !String.IsNullOrWhiteSpace(layoutData))
            {
                byte[] byteArray = Encoding.UTF8.GetBytes(layoutData);

                //Create the stream object
                MemoryStream stream = new MemoryStream(byteArray);
                ViewModel.SetLayout(stream);
            }
        }
        public override bool HasChanges
        {
            get
            {
                // True when any consultant's state differs from Unchanged; an empty collection
                // gives false, and assignments are ignored.
                if (ViewModel != null) return ViewModel.Consultantes.Any(m => m.ObjectState != WpfControls.Layout.ObjectState.Unchanged);
                return false;
            }
            set { }
        }
        /// <summary>
        /// Shows the details host at fixed size; with tool-window content present it builds a new
        /// detail bootstrapper and wires its handlers, and returns the host in every case.
        /// </summary>
        public override Control GetCustomToolWindowContent()
        {
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;
            if (RadProgram.ToolWindowContent != null)
            {

                detailsBootStrapper = new WinformsCaliburnBootstrapper<ConsultantDetailViewModel>(
                    RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }

            return RadProgram.DetailsElementHost;
        }

        private void DetailsBootStrapperViewLoaded(object sender, EventArgs e)
        {
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.ShowBusyIndicator = true;

                detailsBootStrapper.ViewModel.TelerikTheme = this.ViewModel.TelerikTheme;
                // Gives the detail view model a reference to this list view model in addition to
                // the theme and current selection.
                detailsBootStrapper.ViewModel.ListViewModel = ViewModel;
                detailsBootStrapper.ViewModel.TranslateNow();

                detailsBootStrapper.ViewModel.SelectedConsultant = ViewModel.SelectedConsultant;
                detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }
        public override void DetailsViewDisplayed()
        {
            SelectionChanged();
        }
        public void SelectionChanged()
        {
            // Skipped while the details window is closed; DetailsViewDisplayed reruns it when the
            // window is shown.
            if (!RadMain.Instance.DetailsWindowOpen) return;

            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
                detailsBootStrapper.ViewModel.SelectedConsultant = ViewModel.SelectedConsultant;
                detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }
        private void ViewModel_CloseProgramEvent()
        {
            Close();
        }

        void Caliburn.Micro.IHandle<SelectionChangedEvent>.Handle(SelectionChangedEvent message)
        {
            // Only events whose ViewModelType is this form's view model type update the detail
            // pane.
            if (message.ViewModelType != ViewModel.GetType()) return;

            SelectionChanged();
        }
        void Caliburn.Micro.IHandle<LanguageChanged>.Handle(LanguageChanged message)
        {
            Translate();
        }
        /// <summary>
        /// Retranslates only the detail view model, and only once its bootstrapper has a view
        /// model.
        /// </summary>
        public virtual void Translate()
        {
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.TranslateNow();
            }
        }
    }
}
