/*
 * Lists SIP extension states beside a details panel, which a second bootstrapper renders into the
 * program's details element host. After the main view loads, it hooks events, applies the theme,
 * replays any stored layout and creates the details bootstrapper if none exists.
 * GetCustomToolWindowContent builds a new one whenever tool window content exists. When the
 * details view loads, it receives the theme, the ForceWLInvoice flag and translations. Selection
 * changes from the list view model are copied into the details view model, but only while the
 * details window is open. Language changes retranslate the details view model.
 */
using Autofac;
using Events;
using SIPExtensionStates.ViewModels;
using SIPExtensionStates.ViewModels.Dialogs;
using System;
using System.Linq;
using System.Windows.Forms;
using WpfControls;
using WpfWinforms;
using Telerik.WinControls.UI;
namespace jalvoTra
{
    public class SIPExtensionStatesListView : WpfForm<SIPExtensionStatesListViewModel>, ISupportLayoutSerialize,
         Caliburn.Micro.IHandle<SelectionChangedEvent>, 
         Caliburn.Micro.IHandle<LanguageChanged>
    {
        /// <summary>
        /// Renders the detail view model into RadProgram.DetailsElementHost; it is null until view
        /// loading or GetCustomToolWindowContent creates it.
        /// </summary>
        protected WinformsCaliburnBootstrapper<SIPExtensionStatesDetailViewModel> detailsBootStrapper;
        /// <summary>
        /// Set at the end of view loading; until then SetLayoutData only stores its input in
        /// layout.
        /// </summary>
        private bool bootStrapperIsReady = false;
        private string layout = null;
        private System.ComponentModel.IContainer components = null;

        public SIPExtensionStatesListView(IContainer container) : base(container)
        {
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();
            EventSender?.Subscribe(this);

            if (ViewModel != null)
            {
                ViewModel.ShowLoadedEvent += ShowLoadTime;
                ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;
            }

            OnThemeChanged();
            // Set before the replay so SetLayoutData applies the stored layout instead of storing
            // it again.
            bootStrapperIsReady = true;

            if (!string.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }
            OnThemeChanged();

            // Create the boostraper for the details program
            if (detailsBootStrapper == null)
            {
                // An existing details bootstrapper is kept, so the host is not given a second view
                // here.
                detailsBootStrapper = new WinformsCaliburnBootstrapper<SIPExtensionStatesDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }
        }
        
        public string GetLayoutData()
        {
            string GetAsString = "";

            if (ViewModel != null)
            {
                // A null stream leaves the result as an empty string.
                System.IO.Stream stream = ViewModel.GetLayout();
                if (stream != null)
                {
                    System.IO.StreamReader reader = new System.IO.StreamReader(stream);
                    GetAsString = reader.ReadToEnd();
                }
            }

            return GetAsString;
        }

        public void SetLayoutData(string layoutData)
        {
            // A layout given before the view is ready is kept and applied by
            // OnBootStrapperViewLoaded.
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
                return;
            }

            // A blank layout string is ignored and the current layout stays.
            if (ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(layoutData);
                System.IO.MemoryStream stream = new System.IO.MemoryStream(byteArray);
                ViewModel.SetLayout(stream);
            }
        }

        public override bool HasChanges
        {
            // True when any row's ObjectState is not Unchanged; for example, one Modified row
            // among ten Unchanged rows gives true. Assignments are discarded.
            get => ViewModel != null ? ViewModel.SIPExtensionStates.Any(m => m.ObjectState != WpfControls.Layout.ObjectState.Unchanged) : false;
            set { }
        }

        public override Control GetCustomToolWindowContent()
        {
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;
            // Whenever ToolWindowContent exists, detailsBootStrapper is replaced by a new
            // instance, even if one was built at load. The host is returned in either case.
            if (RadProgram.ToolWindowContent != null)
            {

                detailsBootStrapper = new WinformsCaliburnBootstrapper<SIPExtensionStatesDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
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
                // The busy indicator is shown while theme, flag and translations are applied, then
                // cleared.
                detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
                detailsBootStrapper.ViewModel.TelerikTheme = this.ViewModel.TelerikTheme;
                // The flag is true only when WloperatorId equals 1.
                detailsBootStrapper.ViewModel.ShowForceWLInvoice = ViewModel.WloperatorId == 1;
                detailsBootStrapper.ViewModel.TranslateNow();
                detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }

        public override void DetailsViewDisplayed()
        {
            // Runs when the panel is shown, so the details catch up with any selection made while
            // the panel was closed.
            SelectionChanged();
        }
        public void SelectionChanged()
        {
            // While the details window is closed, selection changes are not copied.
            if (!RadMain.Instance.DetailsWindowOpen)
                return;

            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
                detailsBootStrapper.ViewModel.SelectedSIPExtensionState = ViewModel.SelectedSIPExtensionState;
                detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }

        private void ViewModel_CloseProgramEvent()
        {
            this.Close();
        }

        void Caliburn.Micro.IHandle<SelectionChangedEvent>.Handle(SelectionChangedEvent message)
        {
            // SelectionChangedEvent messages from other lists are ignored; only those whose
            // ViewModelType matches this form's view model type get through.
            if (message.ViewModelType != ViewModel.GetType())
                return;

            SelectionChanged();
        }

        void Caliburn.Micro.IHandle<LanguageChanged>.Handle(LanguageChanged message)
        {
            Translate();
        }

        /// <summary>
        /// Only the details view model is retranslated, and nothing happens when it does not exist
        /// yet.
        /// </summary>
        public virtual void Translate()
        {
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.TranslateNow();
            }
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
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Text = "SIPExtensionStatesListView";
        }
    }
}
