/*
 * Hosts the reseller mobile list view model in a WinForms window and keeps a details view model in
 * the tool window in step with the list's current selection. WPF_LoadCompleted sets the company
 * and hooks the view model's load-time and close events. Once the bootstrapped view has loaded,
 * OnBootStrapperViewLoaded subscribes to the event aggregator, applies any layout that arrived
 * early, reruns a pending search and creates the details bootstrapper. Layout text passes through
 * GetLayoutData and SetLayoutData, which hold it in a field until the bootstrapper is ready.
 * SelectionChangedEvent messages for this view model type push the selected mobile and the
 * employee list into the details view model while the details window is open.
 */
using Autofac;
using DevExpress.XtraEditors;
using DocumentHelper;
using Events;
using jalvoTra.RadFilter;
using elbeLix;
using ResellerPBXStatus.Presentations;
using ResellerPBXStatus.ViewModels;
using ResellerPBXStatus.ViewModels.Dialogs;
using ResellerPBXStatus.Views;
using ResellerPBXStatus.Views.Dialogs;
using RunPrograms;
using System;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http.Headers;
using System.Windows;
using System.Windows.Forms;
using System.Xml.Serialization;
using Telerik.WinControls;
using WinForms = System.Windows.Forms;
using Communicator.Light.Client;
using static System.Net.Mime.MediaTypeNames;
using Caliburn.Micro;
using Mobiles.ViewModels;
using WpfWinforms;

namespace jalvoTra
{
    public class PBXResellerMobileListView : WpfForm<ResellerMobileListViewModel>, ISupportLayoutSerialize, IHandle<SelectionChangedEvent>
    {
        /// <summary>
        /// Details host bootstrapper. It is created in OnBootStrapperViewLoaded only when still
        /// null, and GetCustomToolWindowContent replaces it whenever ToolWindowContent exists, so
        /// handlers reach its view model through null checks.
        /// </summary>
        protected WinformsCaliburnBootstrapper<ResellerMobileDetailViewModel> detailsBootStrapper;

        private System.ComponentModel.IContainer components = null;

        public PBXResellerMobileListView(Autofac.IContainer container) : base(container)
        {

        }

        #region Set ViewModel Data

        /// <summary>
        /// Wait until bootstrapper is ready for loading layout
        /// </summary>
        private bool bootStrapperIsReady = false;

        /// <summary>
        /// Sets the company and attaches the view model's handlers before handing on to the base
        /// implementation.
        /// </summary>
        public override void WPF_LoadCompleted()
        {
            ViewModel.CompanyId = Helper.CurrentCompany;

            ViewModel.ShowLoadedEvent += ShowLoadTime;
            ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;
            base.WPF_LoadCompleted();
        }

        /// <summary>
        /// The order matters here: the ready flag is raised before the buffered layout is replayed,
        /// so the layout is then applied and not buffered again.
        /// </summary>
        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();

            EventSender.Subscribe(this);

            OnThemeChanged();

            // SetLayoutData only applies a layout once this flag is true; before that it stores
            // the text in the layout field.
            bootStrapperIsReady = true;

            if (!String.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);

                // Clearing the buffer keeps a later load from applying the same layout a second
                // time.
                layout = null;
            }

            OnThemeChanged();

            // A search already in the program's search box is written back and used to refresh the
            // list; a blank or whitespace search triggers no refresh.
            var search = RadProgram.Search;

            if (!String.IsNullOrWhiteSpace(search))
            {
                RadProgram.Search = search;

                OnRefreshBySearchBox(search);
            }

            // The null check creates the details bootstrapper only once and leaves any existing
            // one in place.
            if (detailsBootStrapper == null)
            {
                detailsBootStrapper =
                    new WinformsCaliburnBootstrapper<ResellerMobileDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();

                // When the details view finishes loading, DetailsBootStrapperViewLoaded copies
                // theme, list, employees and selection into it; key presses in it go to the form's
                // key handler.
                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }
        }

        /// <summary>
        /// Layout Sent after window is shown
        /// </summary>
        private string layout = null;

        /// <summary>
        /// Get the Actual Datagrid Layout.
        /// If none exist, it will return blank
        /// </summary>
        /// <returns></returns>
        public string GetLayoutData()
        {
            // Returns an empty string when there is no view model or GetLayout yields no stream.
            string result = "";
            if (ViewModel != null)
            {
                var layoutStream = ViewModel.GetLayout();
                if (layoutStream != null)
                {
                    var reader = new StreamReader(layoutStream);
                    result = reader.ReadToEnd();
                }
            }

            return result;
        }

        /// <summary>
        /// Set Layout Configuration
        /// </summary>
        /// <param name="layoutData"></param>
        public void SetLayoutData(string layoutData)
        {
            // Before the bootstrapper is ready only the latest value is kept, so a second early
            // call overwrites the first.
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
            }
            else if (ViewModel != null && !String.IsNullOrWhiteSpace(layoutData))
            {
                // Once ready, the text is encoded as UTF-8 and handed over as a memory stream; a
                // null or whitespace layout is ignored.
                var bytes = System.Text.Encoding.UTF8.GetBytes(layoutData);
                var stream = new MemoryStream(bytes);
                ViewModel.SetLayout(stream);
            }
        }

        #endregion

        #region Form Functions

        /// <summary>
        /// Reports changes when the view model or its list is missing, or when any row's
        /// ObjectState is not Unchanged; for example one Modified row among ten makes this true.
        /// The setter ignores the assigned value.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                return ViewModel == null || 
                    ViewModel.ResellerMobiles == null || 
                    ViewModel.ResellerMobiles.Any(x => x.ObjectState != WpfControls.Layout.ObjectState.Unchanged);
            }
            set
            { }
        }

        private void ViewModel_CloseProgramEvent()
        {
            Close();
        }

        #endregion

        #region details Function

        /// <summary>
        /// Makes the details host visible with auto sizing off, builds a fresh details bootstrapper
        /// when ToolWindowContent exists and copies the employees into it at once. The host is
        /// returned in both cases.
        /// </summary>
        public override Control GetCustomToolWindowContent()
        {
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;

            if (RadProgram.ToolWindowContent != null)
            {
                detailsBootStrapper =
                    new WinformsCaliburnBootstrapper<ResellerMobileDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();

                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
                detailsBootStrapper.ViewModel.Employees = ViewModel.Employees;
            }
            return RadProgram.DetailsElementHost;
        }

        /// <summary>
        /// Fills the newly loaded details view model while its busy indicator is shown: theme, a
        /// reference back to the list view model, employees, translations, then the selected
        /// mobile.
        /// </summary>
        private void DetailsBootStrapperViewLoaded(object sender, EventArgs e)
        {
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.ShowBusyIndicator = true;

                detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
                detailsBootStrapper.ViewModel.ListViewModel = ViewModel;
                detailsBootStrapper.ViewModel.Employees = ViewModel.Employees;

                detailsBootStrapper.ViewModel.TranslateNow();
                detailsBootStrapper.ViewModel.SelectedResellerMobile = ViewModel.SelectedResellerMobile;

                detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }

        public override void DetailsViewDisplayed()
        {
            SelectionChanged();
        }

        /// <summary>
        /// Does nothing unless the details window is open and the details view model exists.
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

                // The busy indicator is switched off before the employee list is copied over.
                detailsBootStrapper.ViewModel.SelectedResellerMobile = ViewModel.SelectedResellerMobile;

                detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
                detailsBootStrapper.ViewModel.Employees = ViewModel.Employees;
            }
        }

        /// <summary>
        /// Translation is passed on to the details view model as well, when one exists.
        /// </summary>
        public override void TranslateNow()
        {
            base.TranslateNow();

            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.TranslateNow();
            }
        }

        #endregion

        #region Eventhandlers

        /// <summary>
        /// Messages raised for other view model types are ignored.
        /// </summary>
        void IHandle<SelectionChangedEvent>.Handle(SelectionChangedEvent message)
        {
            if (message.ViewModelType != ViewModel.GetType())
            {
                return;
            }

            SelectionChanged();
        }


        #endregion

        /// <summary>
        /// Disposes the designer container, when one exists, before the base form is disposed.
        /// </summary>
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
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(800, 450);
            Text = "ResellerStatusMobileListView";
        }
    }

}
