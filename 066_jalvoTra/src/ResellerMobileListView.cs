/*
 * Hosts a WPF list of reseller mobiles inside a WinForms form and feeds a second WPF details view
 * from it. On load it passes the form's filter entries and the current company to the list view
 * model, replays any queued layout, reruns a remembered search and creates the details
 * bootstrapper if there is none. A selection change for this list's view model type, or the
 * details window being shown, copies companies, products and the selected mobile into the details
 * view model. When a save completes, the form either closes or calls the ribbon class's
 * OnOpenForm, depending on the save event.
 */
using Reseller.Presentations;
using Reseller.ViewModels;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Events;
using Action = Events.Action;
using WPFToolbarButton = WpfControls.ToolbarButton;
using Autofac;
using Caliburn.Micro;
using System.IO;
using WpfWinforms;
using Telerik.WinControls;
using Telerik.WinControls.Layouts;
using Telerik.WinControls.UI;

namespace jalvoTra
{
    public class ResellerMobileListView : WpfForm<ResellerMobileListViewModel>, IHandle<SaveDoneEvent>, IHandle<SelectionChangedEvent>
    {
        /// <summary>
        /// OnBootStrapperViewLoaded creates this only while it is null; GetCustomToolWindowContent
        /// builds a new one whenever tool window content exists.
        /// </summary>
        protected WinformsCaliburnBootstrapper<ResellerMobileDetailViewModel> detailsBootStrapper = null;
        bool bootStrapperIsReady = false;
        string layout = null;

        private System.ComponentModel.IContainer components = null;

        public ResellerMobileListView(Autofac.IContainer container) : base(container)
        {
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            if (EventSender != null)
            {
                EventSender.Subscribe(this);
            }
            if (ViewModel != null)
            {
                // Each filter entry becomes an Identity to StringValues pair; ToDictionary throws
                // if two entries share an Identity.
                var filter = Filter.ToDictionary(x => x.Identity, x => x.StringValues);
                ViewModel.Filters = filter;  //merge in custom filter if exist. so we can pass filter via init
                ViewModel.CompanyId = Helper.CurrentCompany;
            }

            OnThemeChanged();

            // Set before the layout replay, because SetLayoutData only reaches the view model once
            // this flag is true.
            bootStrapperIsReady = true;

            if (!string.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }

            OnThemeChanged();

            // tillbaka från tidigare sök
            var searchText = RadProgram.Search;

            if (!string.IsNullOrWhiteSpace(searchText))
            {
                RadProgram.Search = searchText;
                OnRefreshBySearchBox(searchText);
            }

            // Details View
            if (detailsBootStrapper == null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<ResellerMobileDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();

                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }
        }

        public string GetLayoutData()
        {
            string retVal = "";
            if (ViewModel != null)
            {
                // A null stream leaves the result as an empty string.
                var stream = ViewModel.GetLayout();
                if (stream != null)
                {
                    StreamReader reader = new StreamReader(stream);
                    retVal = reader.ReadToEnd();
                }
            }

            return retVal;
        }

        /// <summary>
        /// A layout that arrives before load is kept in layout and applied later by
        /// OnBootStrapperViewLoaded. After load, blank strings are ignored and any other string is
        /// UTF-8 encoded into a stream for the view model.
        /// </summary>
        public void SetLayoutData(string layoutData)
        {
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
            }
            else
            {
                if (ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
                {
                    var bytes = System.Text.Encoding.UTF8.GetBytes(layoutData);
                    System.IO.MemoryStream stream = new System.IO.MemoryStream(bytes);
                    ViewModel.SetLayout(stream);
                }
            }
        }

        void IHandle<SaveDoneEvent>.Handle(SaveDoneEvent e)
        {
            // The HasChanges getter is computed from Mobiles, so this assignment only reaches the
            // base property.
            HasChanges = false;

            // A missing SaveEvent is handled like a close-on-success save; otherwise the form
            // stays open and the ribbon class's OnOpenForm is called if there is a ribbon class.
            if (e.SaveEvent == null || e.SaveEvent.CloseOnSucces)
                Close();
            else
            {
                // If SaveDone was for a new Mobile - remain in same state
                if (RadProgram.ribclass != null)
                    RadProgram.ribclass.OnOpenForm();
            }
        }

        public override bool HasChanges
        {
            get
            {
                // True when any mobile's ObjectState is anything other than Unchanged.
                return ViewModel != null && ViewModel.Mobiles.Any(x => x.ObjectState != WpfControls.Layout.ObjectState.Unchanged);
            }
            set
            {
                base.HasChanges = value;
            }
        }

        public override Control GetCustomToolWindowContent()
        {
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;
            if (RadProgram.ToolWindowContent != null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<ResellerMobileDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();

                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }

            return RadProgram.DetailsElementHost;
        }

        /// <summary>
        /// Runs when the details WPF view has loaded. Behind a busy indicator it copies the theme,
        /// translations, the selected mobile, companies and products into the details view model.
        /// </summary>
        void DetailsBootStrapperViewLoaded(object sender, EventArgs e)
        {
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
                detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
                detailsBootStrapper.ViewModel.TranslateNow();
                detailsBootStrapper.ViewModel.SelectedConfigValue = ViewModel.SelectedMobile;
                detailsBootStrapper.ViewModel.Companies = ViewModel.Companies;
                detailsBootStrapper.ViewModel.Products = ViewModel.Products;
                detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }

        public override void DetailsViewDisplayed()
        {
            ConfigValueChanged();
        }

        public void ConfigValueChanged()
        {
            // Nothing is copied while the details window is closed or its view model does not
            // exist yet; DetailsViewDisplayed repeats the call once the window is shown.
            if (!RadMain.Instance.DetailsWindowOpen || detailsBootStrapper?.ViewModel == null)
                return;

            detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
            detailsBootStrapper.ViewModel.Companies = ViewModel.Companies;
            detailsBootStrapper.ViewModel.Products = ViewModel.Products;
            detailsBootStrapper.ViewModel.SelectedConfigValue = ViewModel.SelectedMobile;
            detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
        }

        void IHandle<SelectionChangedEvent>.Handle(SelectionChangedEvent message)
        {
            // Acts only on SelectionChangedEvent messages whose view model type is the same
            // runtime type as this list's view model, so selections in other views are ignored.
            if (message.ViewModelType != ViewModel.GetType())
                return;

            ConfigValueChanged();
        }


        /// <summary>
        /// Disposes the designer components, if any were created, before the base form is disposed.
        /// </summary>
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
        }
    }
}
