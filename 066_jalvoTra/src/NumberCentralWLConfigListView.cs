/*
 * Hosts the WL config list and a detail editor shown in RadProgram's details host. After the view
 * loads, it applies any deferred layout and awaits the view model's LoadData. It then preselects
 * the config whose WLOperatorId matches the view model's WloperatorId, remembers it as a fallback,
 * and creates the detail bootstrapper. The detail view model receives the selection together with
 * the company and operator lists when it loads, and again on selection events for this list or
 * when the details window opens.
 */
using System;
using System.IO;
using System.Linq;
using NumberCentral.ViewModels;
using Caliburn.Micro;
using WpfWinforms;

namespace jalvoTra
{
    public class NumberCentralWLConfigListView : WpfForm<WLConfigListViewModel>
    , ISupportLayoutSerialize
    , IHandle<Events.SelectionChangedEvent>

    {
        #region Declare variables Here
        /// <summary>
        /// Hosts the detail editor in RadProgram.DetailsElementHost. It is created after data
        /// loading in OnBootStrapperViewLoaded and again in GetCustomToolWindowContent.
        /// </summary>
        protected WinformsCaliburnBootstrapper<NumberCentral.ViewModels.Dialogs.WLConfigDetailViewModel> detailsBootStrapper;
        #endregion

        #region Constructors

        /// <summary>
        /// False until OnBootStrapperViewLoaded runs; until then SetLayoutData only stores its
        /// argument.
        /// </summary>
        private bool bootStrapperIsReady = false;
        private string layout = null;

        /// <summary>
        /// Starts as an empty config. After loading it becomes the preselected config, which is
        /// null when no WLOperatorId matches. The detail view uses it when the list has no
        /// selection.
        /// </summary>
        private NumberCentral.Presentations.WLConfig defaultSelectedConfig = new NumberCentral.Presentations.WLConfig();
        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="container"></param>
        public NumberCentralWLConfigListView(Autofac.IContainer container) : base(container)
        {

        }

        #region BaseForm Overloads
        /// <summary>
        /// Load datasource 
        /// </summary>
        public override void WPF_LoadCompleted()
        {
            this.ViewModel.CompanyId = Helper.CurrentCompany;
            this.ViewModel.ShowLoadedEvent += ShowLoadTime;
            this.ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;
            base.WPF_LoadCompleted();
            
        }

        /// <summary>
        /// Anything after the bootstrapper is finished loading.
        /// </summary>
        protected override async void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            // Registers the SelectionChangedEvent handler.
            EventSender.Subscribe(this);


            this.OnThemeChanged();
            // Set before replaying the stored layout so SetLayoutData applies it instead of
            // storing it again.
            this.bootStrapperIsReady = true;
            if (!string.IsNullOrWhiteSpace(this.layout))
            {
                this.SetLayoutData(this.layout);
                this.layout = null;

            }

            this.OnThemeChanged();
            // The method is async void: the caller resumes at this await, and everything below,
            // including creating the detail bootstrapper, runs only after LoadData completes.
            await this.ViewModel.LoadData();
            // Selects the first config whose WLOperatorId equals the view model's WloperatorId, or
            // null when none matches.
            this.ViewModel.SelectedWLConfig = this.ViewModel.WLConfigs.Where(x => x.WLOperatorId == ViewModel.WloperatorId).FirstOrDefault();
            this.defaultSelectedConfig = this.ViewModel.SelectedWLConfig;
            string categoriesItemSearch = RadProgram.Search;
            if (!string.IsNullOrWhiteSpace(categoriesItemSearch))
            {
                RadProgram.Search = categoriesItemSearch;
                this.OnRefreshBySearchBox(categoriesItemSearch);
            }

            // Only the first load creates the detail bootstrapper here. Its ViewLoaded handler
            // fills the editor, and key presses inside it go to this form's key handler.
            if (detailsBootStrapper == null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<NumberCentral.ViewModels.Dialogs.WLConfigDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }

        }
        #endregion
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
        /// Before readiness the text is kept for OnBootStrapperViewLoaded. After it, non-blank text
        /// is UTF-8 encoded and passed to the view model as a stream.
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


        #region Properties

        public override bool HasChanges
        {
            // True when the view model or its WLConfigs list is null, so an unloaded list counts
            // as changed. Otherwise true only if some config's ObjectState is not Unchanged.
            get { if (ViewModel != null && ViewModel.WLConfigs != null) { return ViewModel.WLConfigs.Any(x => x.ObjectState != WpfControls.Layout.ObjectState.Unchanged); } else { return true; } }
            set { }
        }
        #endregion

        private void ViewModel_CloseProgramEvent()
        {
            this.Close();
        }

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
                detailsBootStrapper = new WinformsCaliburnBootstrapper<NumberCentral.ViewModels.Dialogs.WLConfigDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }

            return RadProgram.DetailsElementHost;
        }

        /// <summary>
        /// Fills the freshly loaded editor: theme, list view model, translation, the selected
        /// config, and the company and operator lists. The busy indicator is shown meanwhile.
        /// </summary>
        private void DetailsBootStrapperViewLoaded(object sender, EventArgs e)
        {
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
                detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
                detailsBootStrapper.ViewModel.ListViewModel = ViewModel;
                detailsBootStrapper.ViewModel.TranslateNow();
                // Falls back to the config preselected after loading when the list has no
                // selection.
                if (ViewModel.SelectedWLConfig == null)
                {
                    detailsBootStrapper.ViewModel.SelectedWLConfig = defaultSelectedConfig;

                }else
                    detailsBootStrapper.ViewModel.SelectedWLConfig = ViewModel.SelectedWLConfig;
                detailsBootStrapper.ViewModel.AllCompanies = ViewModel.AllCompanies;
                detailsBootStrapper.ViewModel.Companies = ViewModel.Companies;
                detailsBootStrapper.ViewModel.WLOperators = ViewModel.WLOperators;
                // SetCompanies runs only after AllCompanies, Companies and WLOperators have been
                // assigned, so it sees the current lists.
                detailsBootStrapper.ViewModel.SetCompanies();
                detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }
        #endregion

        public override void DetailsViewDisplayed()
        {
            SelectionChanged();
        }
        /// <summary>
        /// Refreshes the editor from the list. Nothing happens while the details window is closed
        /// or before the editor's view model exists. Unlike the load handler, a null selection is
        /// passed through with no fallback.
        /// </summary>
        public void SelectionChanged()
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

            detailsBootStrapper.ViewModel.AllCompanies = ViewModel.AllCompanies;
            detailsBootStrapper.ViewModel.Companies = ViewModel.Companies;
            detailsBootStrapper.ViewModel.WLOperators = ViewModel.WLOperators;
            detailsBootStrapper.ViewModel.SelectedWLConfig = ViewModel.SelectedWLConfig;
            detailsBootStrapper.ViewModel.SetCompanies();
            detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            
        }
        /// <summary>
        /// Translates the form through the base class, then the editor if it exists.
        /// </summary>
        public override void TranslateNow()
        {
            base.TranslateNow();
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.TranslateNow();
            }
        }
        #region Events
        void IHandle<Events.SelectionChangedEvent>.Handle(Events.SelectionChangedEvent message)
        {
            // SelectionChangedEvent is shared by every list, so only messages for this form's view
            // model type refresh the editor.
            if (message.ViewModelType != ViewModel.GetType())
            {
                return;
            }
            SelectionChanged();
        }
        #endregion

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
            this.Text = "NumberCentralWLConfigListView";
        }

        #endregion

        #endregion
    }
}
