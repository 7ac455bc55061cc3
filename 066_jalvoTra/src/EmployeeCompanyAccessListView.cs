/*
 * Hosts the employee-company access list as a WPF view inside a WinForms form and keeps a detail
 * view model in the shared details host in step with it. When the list view has loaded,
 * OnBootStrapperViewLoaded subscribes to events, gives the list the companies from Helper, applies
 * any layout that arrived early, and creates the detail bootstrapper. When the detail view loads,
 * it receives the theme, its translations, the employees and the companies. After that, selection
 * events and the opening of the details window copy the current selection across through
 * SelectionChanged.
 */
using System;
using System.Linq;
using Autofac;
using Caliburn.Micro;
using Events;
using EmployeeCompanyAccess.ViewModels;
using EmployeeCompanyAccess.ViewModels.Dialogs;
using elbeLix;
using Serilog;
using Serilog.Sinks.ZalmenixLog;
using Telerik.WinControls.UI;
using WpfControls;
using WpfControls.Layout;
using WpfWinforms;
using Events.Delegates;
using Events.Errors;
using System.Windows.Threading;

namespace jalvoTra
{
    public class EmployeeCompanyAccessListView : WpfForm<EmployeeCompanyAccessListViewModel>, ISupportLayoutSerialize,
        IHandle<SelectionChangedEvent>,
        IHandle<LanguageChanged>
    {
        /// <summary>
        /// Detail bootstrapper hosted in RadProgram.DetailsElementHost. It is created on view load
        /// if still null, and GetCustomToolWindowContent builds a new one whenever
        /// ToolWindowContent is set.
        /// </summary>
        protected WinformsCaliburnBootstrapper<EmployeeCompanyAccessDetailViewModel> detailsBootStrapper;
        /// <summary>
        /// Stays false until the list view has loaded. Until then SetLayoutData stores its argument
        /// instead of applying it.
        /// </summary>
        bool bootStrapperIsReady = false;
        /// <summary>
        /// Layout text held while the view is not ready. Only the last value passed is kept, and it
        /// is cleared once it has been applied.
        /// </summary>
        string layout = null;
        private System.ComponentModel.IContainer components = null;

        public EmployeeCompanyAccessListView(IContainer container) : base(container)
        {

        }

        /// <summary>
        /// bootStrapperIsReady must be set before the held layout is replayed. Otherwise
        /// SetLayoutData would just store it in layout again and nothing would be applied.
        /// </summary>
        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();

            EventSender.Subscribe(this);

            if (ViewModel != null)
            {
                // ToList gives the view model a new list built from Helper.companies.
                ViewModel.Companies = Helper.companies.ToList();
                ViewModel.ShowLoadedEvent += ShowLoadTime;
                ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;
            }

            base.OnThemeChanged();

            bootStrapperIsReady = true;

            if (!string.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }

            base.OnThemeChanged();

            // Skipped when GetCustomToolWindowContent has already created the detail bootstrapper.
            if (detailsBootStrapper == null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<EmployeeCompanyAccessDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }
        }


        /// <summary>
        /// Reads the view model's layout stream as text from its current position to the end. With
        /// no view model or a null stream the result is an empty string, never null.
        /// </summary>
        public string GetLayoutData()
        {
            string layoutData = "";

            if (ViewModel != null)
            {
                var layoutStream = ViewModel.GetLayout();
                if (layoutStream != null)
                {
                    var reader = new System.IO.StreamReader(layoutStream);
                    layoutData = reader.ReadToEnd();
                }
            }
            return layoutData;
        }

        /// <summary>
        /// Before load, the text is only stored, overwriting any earlier held value. After load,
        /// null, empty or whitespace-only text is ignored. Anything else is encoded as UTF-8 into a
        /// memory stream for ViewModel.SetLayout, the reverse of GetLayoutData.
        /// </summary>
        public void SetLayoutData(string layoutData)
        {
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
                return;
            }

            if (ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                var byteArray = System.Text.Encoding.UTF8.GetBytes(layoutData);
                var stream = new System.IO.MemoryStream(byteArray);
                ViewModel.SetLayout(stream);
            }
        }

        /// <summary>
        /// True when any employee-company row has an ObjectState other than Unchanged. For example,
        /// one Added row among ten Unchanged rows gives true. With no view model the result is
        /// false. The setter discards its value, so the flag always comes from the row states.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                return ViewModel != null ? ViewModel.EmployeeCompanies.Any(m => m.ObjectState != ObjectState.Unchanged) : false;
            }

            set
            {
            }
        }

        /// <summary>
        /// Makes the shared details host visible at a fixed size and returns it. When
        /// ToolWindowContent is set, it builds a new detail bootstrapper, replaces the field and
        /// wires the load and key handlers to it.
        /// </summary>
        public override System.Windows.Forms.Control GetCustomToolWindowContent()
        {
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;

            if (RadProgram.ToolWindowContent != null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<EmployeeCompanyAccessDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }

            return RadProgram.DetailsElementHost;
        }

        /// <summary>
        /// Runs once the detail view has loaded. The busy indicator stays on while the theme,
        /// translations, employees and companies are copied from the list view model.
        /// </summary>
        private void DetailsBootStrapperViewLoaded(object sender, EventArgs e)
        {
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
                detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
                detailsBootStrapper.ViewModel.TranslateNow();
                detailsBootStrapper.ViewModel.Employees = ViewModel.Employees;
                detailsBootStrapper.ViewModel.Companies = ViewModel.Companies;
                detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Called when the details window appears, so the detail view catches up with a selection
        /// made while it was closed.
        /// </summary>
        public override void DetailsViewDisplayed()
        {
            SelectionChanged();
        }

        /// <summary>
        /// Does nothing while the details window is closed or before the detail view model exists.
        /// Otherwise it copies the lookup lists and then the selected row across, with the busy
        /// indicator on.
        /// </summary>
        public void SelectionChanged()
        {
            if (!RadMain.Instance.DetailsWindowOpen)
            {
                return;
            }

            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
                detailsBootStrapper.ViewModel.Employees = ViewModel.Employees;
                detailsBootStrapper.ViewModel.Companies = ViewModel.Companies;
                detailsBootStrapper.ViewModel.SelectedEmployeeCompany = ViewModel.SelectedEmployeeCompany;
                detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }

        private void ViewModel_CloseProgramEvent()
        {
            Close();
        }

        void IHandle<SelectionChangedEvent>.Handle(SelectionChangedEvent message)
        {
            // Filtering by view model type means a selection in a list backed by a different view
            // model type leaves this detail view untouched.
            if (message.ViewModelType != ViewModel.GetType())
            {
                return;
            }

            SelectionChanged();
        }

        void IHandle<LanguageChanged>.Handle(LanguageChanged message)
        {
            Translate();
        }

        /// <summary>
        /// Only the detail view model is retranslated, and only once it exists.
        /// </summary>
        public virtual void Translate()
        {
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.TranslateNow();
            }
        }

        #region World Design

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose (disposing true) and only when
            // the designer created it. The base disposal runs in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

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
            this.Text = "EmployeeCompanyAccessListView";
        }

        #endregion
        #endregion
    }
}
