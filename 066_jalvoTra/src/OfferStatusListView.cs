using Caliburn.Micro;
using OfferSystem.ViewModels;
using OfferSystem.ViewModels.Dialogs;
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace jalvoTra
{
    /// <summary>
    /// Lists offer statuses and hosts a side panel that shows the details of the selected status.
    /// </summary>
    public class OfferStatusListView : WpfForm<OfferStatusListViewModel>, ISupportLayoutSerialize, IHandle<Events.SelectionChangedEvent>
    {
        /// <summary>
        /// Bootstrapper for the detail panel. It is created at view load and created again whenever
        /// tool window content is requested while ToolWindowContent is set.
        /// </summary>
        protected WpfWinforms.WinformsCaliburnBootstrapper<OfferStatusDetailViewModel> detailsBootStrapper;

        private System.ComponentModel.IContainer components = null;

        public OfferStatusListView(Autofac.IContainer container)
        : base(container)
        {
        }

        #region WPFChildPageControl overrides

        public override void WPF_LoadCompleted()
        {
            ViewModel.CompanyId = Helper.CurrentCompany;
            ViewModel.ShowLoadedEvent += ShowLoadTime;
            ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;

            base.WPF_LoadCompleted();
        }

        #endregion

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender.Subscribe(this);

            //Because the listview checks for this value to see if its created the first time correctly the first time it would not update with this value.
            this.OnThemeChanged();

            //When the layout data is set before the bootstrapper is ready, becuase
            //the boot strapper is asynstron and the layout data is synstron
            bootStrapperIsReady = true;
            // A layout handed over before the bootstrapper was ready was parked in the layout
            // field. It is applied now and cleared so it is applied only once.
            if (!String.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }

            this.OnThemeChanged();

            //When the panel is loaded after the page is loaded and the search text is already set.
            var search = RadProgram.Search;
            // The search text may have been entered before this panel loaded, so it is set again
            // and the list is refreshed with it.
            if (!String.IsNullOrWhiteSpace(search))
            {
                RadProgram.Search = search;
                OnRefreshBySearchBox(search);
            }

            //This is the first call to create the details window. When it exist, it's an empty value.

            if (detailsBootStrapper == null)
            {
                // The detail view is hosted in the same DetailsElementHost that
                // GetCustomToolWindowContent returns.
                detailsBootStrapper = new WpfWinforms.WinformsCaliburnBootstrapper<OfferStatusDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }
        }

        #region dll specific codes

        private bool bootStrapperIsReady = false;
        private string layout = null;

        /// <summary>
        /// Returns the grid layout as text. It returns an empty string when there is no view model
        /// or no layout stream.
        /// </summary>
        public string GetLayoutData()
        {
            string ret = "";
            if (ViewModel != null)
            {
                var stream = ViewModel.GetLayout();
                if (stream != null)
                {
                    var reader = new System.IO.StreamReader(stream);
                    ret = reader.ReadToEnd();
                }
            }
            return ret;
        }
        /// <summary>
        /// Before the bootstrapper is ready only the last value is kept. After that, empty or
        /// whitespace layouts are ignored and the text reaches the view model as UTF-8 bytes.
        /// </summary>
        public void SetLayoutData(string layoutData)
        {
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
            }
            else
            {
                if (ViewModel != null && !String.IsNullOrWhiteSpace(layoutData))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(layoutData);
                    var stream = new System.IO.MemoryStream(bytes);
                    ViewModel.SetLayout(stream);
                }
            }
        }
        /// <summary>
        /// Reports unsaved work when any offer status is not Unchanged. With no view model or no
        /// list it reports true, and assigned values are ignored.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                if (ViewModel != null && ViewModel.OfferStatuses != null)
                    return ViewModel.OfferStatuses.Any(x => x.ObjectState != WpfControls.Layout.ObjectState.Unchanged);

                return true;
            }
            set { }
        }

        #endregion

        private void ViewModel_CloseProgramEvent()
        {
            Close();
        }

        /// <summary>
        /// Makes the host visible with a fixed size and builds a fresh detail bootstrapper when
        /// tool window content exists. The host is returned in both cases.
        /// </summary>
        public override System.Windows.Forms.Control GetCustomToolWindowContent()
        {
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;

            if (RadProgram.ToolWindowContent != null)
            {
                // Replaces any earlier bootstrapper, so later selection and translation calls
                // reach only the newest detail view model.
                detailsBootStrapper = new WpfWinforms.WinformsCaliburnBootstrapper<OfferStatusDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }
            return RadProgram.DetailsElementHost;
        }

        /// <summary>
        /// Runs when the detail view has loaded. It copies the theme, the list view model, the
        /// translations and the selection while the busy indicator is shown.
        /// </summary>
        private void DetailsBootStrapperViewLoaded(object sender, EventArgs e)
        {
            if (detailsBootStrapper?.ViewModel != null)
            {
                //First step is to display a busyindicator until all view model binding properties are loaded
                detailsBootStrapper.ViewModel.ShowBusyIndicator = true;

                detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;

                // Gives the detail view model access to the list it belongs to.
                detailsBootStrapper.ViewModel.ListViewModel = this.ViewModel;

                //When the panel is opened after the programm has opened, it may translate all the content when the language has been changed
                detailsBootStrapper.ViewModel.TranslateNow();

                //Next step is to update the view with the loaded offer status
                detailsBootStrapper.ViewModel.SelectedOfferStatus = this.ViewModel.SelectedOfferStatus;

                //Last step it to hide the bysy indicator that the view model has finished binding
                detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }

        //the ViewModel.SelectedOfferStatus is not correct at this point thats why the function needs to be an override
        public override void DetailsViewDisplayed()
        {
            SelectionChanged();
        }

        /// <summary>
        /// Pushes the current selection into the detail panel. It does nothing while the details
        /// window is closed or before the detail view model exists.
        /// </summary>
        public void SelectionChanged()
        {
            //Her reset all data in the details.
            if (!RadMain.Instance.DetailsWindowOpen)
                return;

            if (detailsBootStrapper?.ViewModel != null)
            {
                //First step is to display a busyindicator until all view model binding properties are loaded
                detailsBootStrapper.ViewModel.ShowBusyIndicator = true;

                //Next step is to update the view with the loaded offer status
                detailsBootStrapper.ViewModel.SelectedOfferStatus = this.ViewModel.SelectedOfferStatus;

                //Last step it to hide the bysy indicator that the view model has finished binding
                detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }

        //This is used by the detailwindows controls to update the Hearder
        public override void TranslateNow()
        {
            base.TranslateNow();

            //To also update this detail, we nee to get it directly.
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.TranslateNow();
            }
        }

        void IHandle<Events.SelectionChangedEvent>.Handle(Events.SelectionChangedEvent message)
        {
            // All list screens share this event, so only events raised for this view model type
            // are handled.
            if (message.ViewModelType != this.ViewModel.GetType())
                return;

            SelectionChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.Text = "OfferStatusListView";
        }
    }
}
