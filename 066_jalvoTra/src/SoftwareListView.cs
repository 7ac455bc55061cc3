/*
 * Hosts the software list as a WPF view in a WinForms form, with a detail view model for the
 * selected software shown in the shared details host. On load it subscribes to events, gives the
 * list the logged-in user's ID and the current company, applies a layout that arrived early,
 * reapplies search text from RadProgram, hooks disposal and creates the detail bootstrapper. The
 * detail view is filled when it loads and refreshed just before the details window shows.
 * SaveDoneEvent decides whether the form closes or the ribbon's open-form handler runs.
 */
using System;
using Autofac;
using Caliburn.Micro;
using Events;
using ReleaseNotesWPF.ViewModels;
using ReleaseNotesWPF.ViewModels.Dialogs;
using Serilog;
using Serilog.Sinks.ZalmenixLog;
using Telerik.WinControls.UI;
using WpfControls;
using WpfWinforms;
using elbeLix;
using Events.Delegates;
using Events.Errors;

namespace jalvoTra
{
    public class SoftwareListView : WpfForm<SoftwareListViewModel>, ISupportLayoutSerialize,
        IHandle<SaveEvent>,
        IHandle<SaveDoneEvent>
    {
        /// <summary>
        /// Detail bootstrapper hosted in RadProgram.DetailsElementHost. It is created on view load
        /// if still null, and replaced each time GetCustomToolWindowContent runs while
        /// ToolWindowContent is set.
        /// </summary>
        protected WinformsCaliburnBootstrapper<SoftwareListDetailViewModel> detailsBootStrapper;
        /// <summary>
        /// Controls SetLayoutData: while false, layouts are held in layout; once true, they are
        /// applied directly.
        /// </summary>
        bool bootStrapperIsReady = false;
        /// <summary>
        /// Last layout passed in before load. It is cleared once it has been replayed.
        /// </summary>
        string layout = null;
        private System.ComponentModel.IContainer components = null;

        public SoftwareListView(IContainer container) : base(container)
        {

        }

        /// <summary>
        /// bootStrapperIsReady has to be true before the held layout is replayed, or SetLayoutData
        /// would only store it again.
        /// </summary>
        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();

            EventSender.Subscribe(this);

            if (ViewModel != null)
            {
                // The logged-in user's ID and the current company are copied in before anything
                // else uses the view model.
                ViewModel.EmployeeId = Helper.loginResult.UserLogin.ID;
                ViewModel.CompanyId = Helper.CurrentCompany;
                ViewModel.ShowLoadedEvent += ShowLoadTime;
            }

            OnThemeChanged();
            bootStrapperIsReady = true;

            if (!string.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);
                layout = null;
            }

            OnThemeChanged();

            // Search text already present in RadProgram is written back and used to refresh the
            // list, so the list opens filtered by it. Null or blank text leaves the list
            // unfiltered.
            var search = RadProgram.Search;
            if (!string.IsNullOrWhiteSpace(search))
            {
                RadProgram.Search = search;
                OnRefreshBySearchBox(search);
            }

            // When the form is disposed, the view model is asked to release its view through
            // DisposeView.
            Disposed += TaskListView_Disposed;

            // Skipped when GetCustomToolWindowContent created the detail bootstrapper first.
            if (detailsBootStrapper == null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<SoftwareListDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += BootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }
        }

        /// <summary>
        /// Returns the view model's layout stream as text, read from its current position to the
        /// end. Returns an empty string when there is no view model or no stream.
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
        /// Before load, stores the text, replacing any earlier held value. After load, ignores
        /// blank text and passes the rest to ViewModel.SetLayout as a UTF-8 memory stream.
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

        void IHandle<SaveEvent>.Handle(SaveEvent message)
        {
            if(SelectedRow == null)
            {
                return;
            }
        }

        void IHandle<SaveDoneEvent>.Handle(SaveDoneEvent message)
        {
            // Closes the form when the save event is missing or asks to close on success.
            // Otherwise it calls OnOpenForm on the ribbon, if ribclass is set.
            if (message.SaveEvent == null || message.SaveEvent.CloseOnSucces)
            {
                Close();
            }
            else
            {
                RadProgram.ribclass?.OnOpenForm();
            }
        }


        private void TaskListView_Disposed(object sender, EventArgs e)
        {
            ViewModel?.DisposeView();
        }

        /// <summary>
        /// Sets the same user and company IDs as OnBootStrapperViewLoaded, and does so before the
        /// base completion logic runs.
        /// </summary>
        public override void WPF_LoadCompleted()
        {
            ViewModel.EmployeeId = Helper.loginResult.UserLogin.ID;
            ViewModel.CompanyId = Helper.CurrentCompany;
            base.WPF_LoadCompleted();
        }

        /// <summary>
        /// Shows the shared details host at a fixed size and returns it. While ToolWindowContent is
        /// set, each call creates and wires a new detail bootstrapper.
        /// </summary>
        public override System.Windows.Forms.Control GetCustomToolWindowContent()
        {
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;

            if (RadProgram.ToolWindowContent != null)
            {
                detailsBootStrapper = new WinformsCaliburnBootstrapper<SoftwareListDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();
                detailsBootStrapper.ViewLoaded += BootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }

            return RadProgram.DetailsElementHost;
        }

        /// <summary>
        /// Fills the detail view with the selected software, its ID, the theme and a reference to
        /// the list view model, then translates it. With nothing selected the ID is 0.
        /// </summary>
        private void BootStrapperViewLoaded(object sender, EventArgs e)
        {
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.SelectedSoftwareId = ViewModel.SelectedSoftware?.Id ?? 0;
                detailsBootStrapper.ViewModel.SelectedSoftware = ViewModel.SelectedSoftware;
                detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
                detailsBootStrapper.ViewModel.ListViewModel = ViewModel;
                detailsBootStrapper.ViewModel.TranslateNow();
            }
        }

        /// <summary>
        /// Runs before the details window shows. It returns until the detail view model exists,
        /// then copies the current selection and its ID, which is 0 when nothing is selected.
        /// </summary>
        public override void DetailsViewDisplaying()
        {
            if (detailsBootStrapper?.ViewModel == null)
            {
                return;
            }

            detailsBootStrapper.ViewModel.SelectedSoftware = ViewModel.SelectedSoftware;
            detailsBootStrapper.ViewModel.SelectedSoftwareId = ViewModel.SelectedSoftware?.Id ?? 0;
        }

        /// <summary>
        /// The base translation runs first. The detail view model is translated only once it
        /// exists.
        /// </summary>
        public override void TranslateNow()
        {
            base.TranslateNow();

            if (detailsBootStrapper?.ViewModel == null)
            {
                return;
            }

            detailsBootStrapper.ViewModel.TranslateNow();
        }

        #region World Design

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true and the designer created it. The
            // base disposal always follows.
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
            this.Text = "SoftwareListView";
        }

        #endregion
        #endregion
    }
}
