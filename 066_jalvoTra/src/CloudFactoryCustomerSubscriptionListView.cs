/*
 * Shows a customer subscription list in a WPF form and drives a detail pane that mirrors the
 * list's selected subscription. On load the view model gets the filters and company, a layout
 * parked before load is replayed, a pending search reruns and the detail bootstrapper is built if
 * none exists. Selection events and the detail window opening both go through ConfigValueChanged,
 * which copies the list selection into the detail view model.
 */
using Autofac;
using GarbeVia.ViewModels;
using GarbeVia.ViewModels.Dialogs;
using Events;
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
    public partial class CloudFactoryCustomerSubscriptionListView : WpfForm<CustomerSubscriptionListViewModel>, Caliburn.Micro.IHandle<SaveDoneEvent>,
                                                  Caliburn.Micro.IHandle, Caliburn.Micro.IHandle<SelectionChangedEvent>

    {
        protected WinformsCaliburnBootstrapper<CustomerSubscriptionDetailViewModel> detailsBootStrapper;

        public CloudFactoryCustomerSubscriptionListView(Autofac.IContainer container) : base(container) { }

        private bool bootStrapperIsReady = false;
        private string layout = null;
        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            if (EventSender != null)
                EventSender.Subscribe(this);

            if (ViewModel != null)
            {
                // ToDictionary throws if two filters share an Identity, so each filter's Identity
                // must be distinct.
                ViewModel.Filters = Filter.ToDictionary(x => x.Identity, x => x.StringValues);
                ViewModel.CompanyId = Helper.CurrentCompany;
            }

            this.OnThemeChanged();
            // Set before the replay below; otherwise SetLayoutData would just park the string
            // again instead of applying it.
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

            // Built only when none exists yet, so a second load reuses the existing bootstrapper
            // and its handlers.
            if (detailsBootStrapper == null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<CustomerSubscriptionDetailViewModel>(
                    RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }
        }

        /// <summary>
        /// Returns an empty string when there is no view model or it yields no stream; otherwise
        /// reads the stream from its current position to the end.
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
        /// Before load the string, even null or blank, replaces any parked layout; after load blank
        /// input is ignored and other text is encoded as UTF-8, so "ab" becomes a 2-byte stream for
        /// SetLayout.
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

        /// <summary>
        /// A null SaveEvent is treated like CloseOnSucces and closes the form; otherwise the ribbon
        /// class, when present, is asked to run OnOpenForm.
        /// </summary>
        void Caliburn.Micro.IHandle<SaveDoneEvent>.Handle(SaveDoneEvent e)
        {
            HasChanges = false;
            //Denna ska stänga formuläret efter spara.
            if (e.SaveEvent == null || e.SaveEvent.CloseOnSucces)
                Close();
            else
            {
                //Uppdatera hela formen med save.
                if (RadProgram.ribclass != null)
                    RadProgram.ribclass.OnOpenForm();
            }
        }
        /// <summary>
        /// The getter always reports no unsaved changes, while the setter still forwards the value
        /// to the base.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                return false;
            }
            set { base.HasChanges = value; }
        }

        /// <summary>
        /// Makes the details host visible at fixed size and, when the program has tool-window
        /// content, builds a fresh detail bootstrapper that replaces the current one; the host is
        /// returned either way.
        /// </summary>
        public override Control GetCustomToolWindowContent()
        {
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;
            if (RadProgram.ToolWindowContent != null)
            {
                
                detailsBootStrapper = new WinformsCaliburnBootstrapper<CustomerSubscriptionDetailViewModel>(
                    RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }

            return RadProgram.DetailsElementHost;
        }

        /// <summary>
        /// Runs when the detail view finishes loading: copies the list's theme, translates, then
        /// sets the selected subscription, with the busy indicator shown around the update.
        /// </summary>
        private void DetailsBootStrapperViewLoaded(object sender, EventArgs e)
        {
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.ShowBusyIndicator = true;

                detailsBootStrapper.ViewModel.TelerikTheme = this.ViewModel.TelerikTheme;
                
                detailsBootStrapper.ViewModel.TranslateNow();

                detailsBootStrapper.ViewModel.SelectedCustomerSubscription = ViewModel.SelectedCustomerSubscription;
                detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }
        public override void DetailsViewDisplayed()
        {
            ConfigValueChanged();
        }
        public void ConfigValueChanged()
        {
            // Nothing is pushed while the details window is closed; DetailsViewDisplayed calls
            // back in once it opens.
            if (!RadMain.Instance.DetailsWindowOpen) return;

            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
                detailsBootStrapper.ViewModel.SelectedCustomerSubscription = ViewModel.SelectedCustomerSubscription;
                detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }
        void Caliburn.Micro.IHandle<SelectionChangedEvent>.Handle(SelectionChangedEvent message)
        {
            // Ignores selection events raised by view models of any other runtime type.
            if (message.ViewModelType != ViewModel.GetType()) return;

            ConfigValueChanged();

            var RibbonForm = RadProgram?.GetRibbonClass;
            RibbonForm?.OnSelectedRowChanged();
        }
    }
}
