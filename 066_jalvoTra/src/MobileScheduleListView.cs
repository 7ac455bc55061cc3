/*
 * Hosts the mobile schedule list in a form and drives a separate detail view shown in RadProgram's
 * details host. OnBootStrapperViewLoaded gives the list view model the logged-in user's id and the
 * current company, applies any deferred layout, reruns the search text and creates the detail
 * bootstrapper. When the detail view loads, it receives the theme, the list view model and the
 * current selection. Afterwards, selection events for this list and opening the details window
 * push the selected schedule into it, and language changes retranslate it.
 */
using System;
using System.IO;
using System.Linq;
using WpfWinforms;
using Caliburn.Micro;

namespace jalvoTra
{
    public class MobileScheduleListView : WpfForm<MobileCIDPlanner.ViewModels.MobileScheduleListViewModel>
    , ISupportLayoutSerialize
    , IHandle<Events.SelectionChangedEvent>
    , IHandle<Events.LanguageChanged>
    {
        #region Declare variables Here
        /// <summary>
        /// Hosts the detail view model in RadProgram.DetailsElementHost. It is created in
        /// OnBootStrapperViewLoaded and again in GetCustomToolWindowContent.
        /// </summary>
        protected WinformsCaliburnBootstrapper<MobileCIDPlanner.ViewModels.MobileScheduleDetailViewModel> detailsBootStrapper;
        #endregion

        #region Constructors
        /// <summary>
        /// False until OnBootStrapperViewLoaded runs; while false, SetLayoutData stores its
        /// argument instead of applying it.
        /// </summary>
        private bool bootStrapperIsReady = false;
        /// <summary>
        /// Latest layout text received before the view was ready. It is cleared once applied.
        /// </summary>
        private string layout = null;
        #endregion
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="container"></param>
        public MobileScheduleListView(Autofac.IContainer container) : base(container)
        {
        }



        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            // Registers the SelectionChangedEvent and LanguageChanged handlers.
            EventSender.Subscribe(this);


            if (ViewModel != null)
            {
                // The employee id comes from Helper's login result, so a user must already be
                // logged in here.
                ViewModel.EmployeeId = Helper.loginResult.UserLogin.ID;
                ViewModel.CompanyId = Helper.CurrentCompany;
                ViewModel.ShowLoadedEvent += ShowLoadTime;
            }

            this.OnThemeChanged();
            // Set before replaying the stored layout, otherwise SetLayoutData would only store it
            // again.
            this.bootStrapperIsReady = true;
            if (!string.IsNullOrWhiteSpace(this.layout))
            {
                this.SetLayoutData(this.layout);
                this.layout = null;

            }

            this.OnThemeChanged();
            // Reruns search text already held by RadProgram so the list opens filtered.
            string categoriesItemSearch = RadProgram.Search;
            if (!string.IsNullOrWhiteSpace(categoriesItemSearch))
            {
                RadProgram.Search = categoriesItemSearch;
                this.OnRefreshBySearchBox(categoriesItemSearch);
            }

            // Only the first load creates the detail bootstrapper here. Its ViewLoaded handler
            // fills the detail view model, and key presses inside it go to this form's key
            // handler.
            if (detailsBootStrapper == null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<MobileCIDPlanner.ViewModels.MobileScheduleDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }
        }
        #region Layout

        /// <summary>
        /// Returns the view model's layout stream read fully as text, or an empty string when the
        /// view model or stream is null.
        /// </summary>
        public string GetLayoutData()
        {
            string layout = "";
            if (ViewModel != null)
            {
                Stream resultLayout = ViewModel.GetLayout();
                if (resultLayout != null)
                {
                    StreamReader sr = new StreamReader(resultLayout);
                    layout = sr.ReadToEnd();
                }
            }
            return layout;
        }

        /// <summary>
        /// Before the view is ready the text is kept for OnBootStrapperViewLoaded. After that,
        /// non-blank text is UTF-8 encoded and passed to the view model as a stream.
        /// </summary>
        public void SetLayoutData(string layoutData)
        {
            if (!this.bootStrapperIsReady)
            {
                this.layout = layoutData;
            }
            else
            {
                if (ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
                {
                    byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(layoutData);
                    MemoryStream stream = new MemoryStream(byteArray);
                    ViewModel.SetLayout(stream);
                }
            }
        }
        #endregion

        #region Custom ToolWindow
        /// <summary>
        /// Shows the shared details host and returns it as the tool window content. When
        /// ToolWindowContent is set, a new detail bootstrapper replaces the current one.
        /// </summary>
        public override System.Windows.Forms.Control GetCustomToolWindowContent()
        {
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;

            if (RadProgram.ToolWindowContent != null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<MobileCIDPlanner.ViewModels.MobileScheduleDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }

            return RadProgram.DetailsElementHost;
        }

        /// <summary>
        /// Fills the freshly loaded detail view model with the list's theme and a reference to the
        /// list view model, translates it, and passes it the selected schedule. The busy indicator
        /// is shown while this runs.
        /// </summary>
        private void DetailsBootStrapperViewLoaded(object sender, EventArgs e)
        {
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.ShowBusyIndicator = true;

                detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
                detailsBootStrapper.ViewModel.ListViewModel = ViewModel;
                detailsBootStrapper.ViewModel.TranslateNow();
                detailsBootStrapper.ViewModel.SelectedConfigValue = ViewModel.SelectedMobileSchedule;
                detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }
        #endregion
        public override void DetailsViewDisplayed()
        {
            ConfigValueChanged();
        }
        /// <summary>
        /// Pushes the list's selected schedule into the detail view. It does nothing while the
        /// details window is closed or before the detail view model exists.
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
            detailsBootStrapper.ViewModel.ShowBusyIndicator = true;


            detailsBootStrapper.ViewModel.SelectedConfigValue = ViewModel.SelectedMobileSchedule;


            detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
        }

        #region Events
        void IHandle<Events.SelectionChangedEvent>.Handle(Events.SelectionChangedEvent message)
        {
            // Every list publishes SelectionChangedEvent, so messages from other view model types
            // are ignored.
            if (message.ViewModelType != ViewModel.GetType())
            {
                return;
            }
            ConfigValueChanged();
        }

        #endregion
        #region Properties

        public override bool HasChanges
        {
            // True when any schedule's ObjectState is not Unchanged, for example one added or
            // edited row.
            get => ViewModel.MobileSchedules.Any(m => m.ObjectState != WpfControls.Layout.ObjectState.Unchanged);
            set { }
        }
        #endregion

        void IHandle<Events.LanguageChanged>.Handle(Events.LanguageChanged message)
        {
            Translate();
        }
        /// <summary>
        /// Retranslates only the detail view model, and only once it exists.
        /// </summary>
        public virtual void Translate()
        {
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.TranslateNow();
            }
        }


        #region Declare UserControls Here

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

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
            this.Text = "MobileScheduleListView";
        }

        #endregion

        #endregion
    }
}
