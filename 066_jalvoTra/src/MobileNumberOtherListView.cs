/*
 * Hosts a WPF list of mobile-number records inside a WinForms form and drives a second WPF details
 * view beside it. When the list view has loaded, OnBootStrapperViewLoaded gives the list view
 * model the logged-in user and current company, applies any layout queued earlier, reruns a
 * remembered search and creates the details bootstrapper if there is none yet. The details view
 * model is seeded when its own view loads. It is refreshed when a SelectionChangedEvent for this
 * list's view model type arrives or when the details window is shown, each time copying the
 * employees and the selected record across. Layout moves in and out as a UTF-8 string read from or
 * wrapped in a view model stream.
 */
using MobileNumberOthersWPF.Presentations;
using MobileNumberOthersWPF.ViewModels;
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
    public class MobileNumberOtherListView : WpfForm<MobileNumberOtherListViewModel>, ISupportLayoutSerialize, IHandle<SelectionChangedEvent>
    {
        /// <summary>
        /// OnBootStrapperViewLoaded creates this only while it is null, but
        /// GetCustomToolWindowContent replaces it with a new instance whenever tool window content
        /// exists.
        /// </summary>
        protected WinformsCaliburnBootstrapper<MobileNumberOtherDetailViewModel> detailsBootStrapper = null;
        /// <summary>
        /// Stays false until the list view has loaded; until then SetLayoutData parks its argument
        /// in layout, which OnBootStrapperViewLoaded applies and then clears.
        /// </summary>
        bool bootStrapperIsReady = false;
        string layout = null;

        private System.ComponentModel.IContainer components = null;

        public MobileNumberOtherListView(Autofac.IContainer container) : base(container)
        {
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender.Subscribe(this);

            if (ViewModel != null)
            {
                ViewModel.EmployeeId = Helper.loginResult.UserLogin.ID;
                ViewModel.CompanyId = Helper.CurrentCompany;
                ViewModel.ShowLoadedEvent += ShowLoadTime;
            }

            OnThemeChanged();

            // Must be set before the queued layout is replayed below, or SetLayoutData would only
            // store it in layout again and it would never reach the view model.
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
                detailsBootStrapper = new WinformsCaliburnBootstrapper<MobileNumberOtherDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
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
                // GetLayout may return null, and then an empty string is returned rather than
                // null.
                var stream = ViewModel.GetLayout();
                if (stream != null)
                {
                    StreamReader reader = new StreamReader(stream);
                    retVal = reader.ReadToEnd();
                }
            }

            return retVal;
        }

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
                    // Blank or whitespace-only layouts were skipped above; any other string, such
                    // as one produced by GetLayoutData, is turned back into bytes and wrapped in a
                    // stream for the view model.
                    var bytes = System.Text.Encoding.UTF8.GetBytes(layoutData);
                    System.IO.MemoryStream stream = new System.IO.MemoryStream(bytes);
                    ViewModel.SetLayout(stream);
                }
            }
        }

        public override Control GetCustomToolWindowContent()
        {
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;
            if (RadProgram.ToolWindowContent != null)
            {
                // A fresh details bootstrapper is built only when tool window content exists, but
                // the same DetailsElementHost is returned as the window content either way.
                detailsBootStrapper = new WinformsCaliburnBootstrapper<MobileNumberOtherDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();

                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }

            return RadProgram.DetailsElementHost;
        }

        /// <summary>
        /// Runs when the details WPF view has loaded. Behind a busy indicator it copies the theme,
        /// a back-reference to the list view model, translations, the current selection and the
        /// employee list into the details view model.
        /// </summary>
        void DetailsBootStrapperViewLoaded(object sender, EventArgs e)
        {
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
                detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
                detailsBootStrapper.ViewModel.ListViewModel = ViewModel;
                detailsBootStrapper.ViewModel.TranslateNow();
                detailsBootStrapper.ViewModel.SelectedConfigValue = ViewModel.SelectedMobileNumberOther;
                detailsBootStrapper.ViewModel.Employees = ViewModel.Employees;
                detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }

        public override void DetailsViewDisplayed()
        {
            ConfigValueChanged();
        }

        public void ConfigValueChanged()
        {
            // Skipped while the details window is closed or its view model is not built yet;
            // DetailsViewDisplayed calls this again when the window appears, so the selection is
            // synced then.
            if (!RadMain.Instance.DetailsWindowOpen || detailsBootStrapper?.ViewModel == null)
                return;

            detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
            detailsBootStrapper.ViewModel.Employees = ViewModel.Employees;
            detailsBootStrapper.ViewModel.SelectedConfigValue = ViewModel.SelectedMobileNumberOther;
            detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
        }

        void IHandle<SelectionChangedEvent>.Handle(SelectionChangedEvent message)
        {
            // The handler receives SelectionChangedEvent from every publisher, so it acts only on
            // events whose view model type is the same runtime type as this list's view model.
            if (message.ViewModelType != ViewModel.GetType())
                return;

            ConfigValueChanged();
        }

        public override bool HasChanges
        {
            get 
            {
                // True when any loaded record has an ObjectState other than Unchanged, and false
                // while the list is null; the setter ignores assignments.
                return ViewModel?.MobileNumberOthers != null && ViewModel.MobileNumberOthers.Any(m => m.ObjectState != WpfControls.Layout.ObjectState.Unchanged);
            }
            set
            {
                // do nothing
            }
        }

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
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Text = "MobileNumberOtherListView";
        }
    }
}
