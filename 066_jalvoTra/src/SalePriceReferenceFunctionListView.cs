/*
 * Hosts the list of sale-price reference functions in a Windows Forms window and keeps a detail
 * view in RadProgram.DetailsElementHost matched to the list's selection. Once the list
 * bootstrapper has loaded, the form subscribes to the event aggregator and passes filters and
 * company to the view model. It then replays a layout that arrived early, applies any current
 * search and builds the detail bootstrapper. Selection messages for this view model refresh the
 * detail view's functions, reference tables and selected function, and notify the ribbon. Save
 * messages close the window or call the ribbon's OnOpenForm.
 */
namespace jalvoTra
{
    using Autofac;

    using jalvoTra.RibbonClasses;

    using SalePricesWPF.Presentations;
    using SalePricesWPF.ViewModels;
    using SalePricesWPF.ViewModels.Dialogs;

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    using Telerik.WinControls.UI;

    using WpfWinforms;

    using State = WpfControls.Layout;

    public class SalePriceReferenceFunctionListView : WpfForm<SalePriceReferenceFunctionListViewModel>, global::Caliburn.Micro.IHandle<Events.SaveDoneEvent>,
                                       global::Caliburn.Micro.IHandle<Events.SelectionChangedEvent>
    {
        /// <summary>
        /// Detail view model shown in RadProgram.DetailsElementHost. It is created during load only
        /// if still null, and replaced whenever GetCustomToolWindowContent runs with tool window
        /// content present.
        /// </summary>
        protected WinformsCaliburnBootstrapper<SalePriceReferenceFunctionDetailViewModel> detailsBootStrapper;

        /// <summary>
        /// Becomes true partway through OnBootStrapperViewLoaded; while false, SetLayoutData only
        /// stores its argument.
        /// </summary>
        private bool bootStrapperIsReady = false;

        /// <summary>
        /// Holds a layout that came in before load; only the most recent one is kept, and it is
        /// cleared after replay.
        /// </summary>
        private string layout = null;

        private System.ComponentModel.IContainer components = null;

        public SalePriceReferenceFunctionListView(Autofac.IContainer container)
            : base(container)
        {
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();

            // Registers this form for the two IHandle message types it implements.
            if (EventSender != null)
            {
                EventSender.Subscribe(this);
            }

            if (ViewModel != null)
            {
                // ToDictionary keyed by Identity throws on duplicate identities.
                Dictionary<string, List<string>> filter = Filter.ToDictionary(x => x.Identity, x => x.StringValues);
                ViewModel.Filters = filter;
                ViewModel.CompanyId = Helper.CurrentCompany;
            }

            this.OnThemeChanged();
            // Must precede the replay, or SetLayoutData would stash the layout again rather than
            // apply it.
            this.bootStrapperIsReady = true;
            if (!string.IsNullOrWhiteSpace(this.layout))
            {
                SetLayoutData(this.layout);
                this.layout = null;
            }
            this.OnThemeChanged();
            var search = RadProgram.Search;
            // Carries an existing search box value over to this list right after it loads.
            if (!string.IsNullOrWhiteSpace(search))
            {
                RadProgram.Search = search;
                this.OnRefreshBySearchBox(search);
            }
            // Skipped when a detail bootstrapper already exists, for example one built by
            // GetCustomToolWindowContent.
            if (this.detailsBootStrapper == null)
            {
                this.detailsBootStrapper = new WinformsCaliburnBootstrapper<SalePriceReferenceFunctionDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                this.detailsBootStrapper.DisplayView();
                this.detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                this.detailsBootStrapper.KeyDownEvent += this.mdiChild_KeyDown_Input;
            }
        }

        /// <summary>
        /// Empty string when there is no view model or no stream; otherwise the stream is read to
        /// its end from its current position.
        /// </summary>
        public string GetLayoutData()
        {
            string result = "";
            if (this.ViewModel != null)
            {
                var layout = this.ViewModel.GetLayout();
                if (layout != null)
                {
                    var sr = new StreamReader(layout);
                    result = sr.ReadToEnd();
                }
            }

            return result;
        }

        /// <summary>
        /// Stores the text while loading is incomplete, even if it is blank. After load, null or
        /// whitespace is ignored and anything else is sent to the view model as a UTF-8 memory
        /// stream.
        /// </summary>
        public void SetLayoutData(string layoutData)
        {
            if (!this.bootStrapperIsReady)
            {
                this.layout = layoutData;
            }
            else if (this.ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                var byteArray = System.Text.Encoding.UTF8.GetBytes(layoutData);
                var stream = new MemoryStream(byteArray);
                this.ViewModel.SetLayout(stream);
            }
        }

        /// <summary>
        /// Resets the base change flag; closes when no save details were sent or CloseOnSucces is
        /// set, otherwise calls the ribbon's OnOpenForm if a ribbon exists.
        /// </summary>
        void global::Caliburn.Micro.IHandle<Events.SaveDoneEvent>.Handle(Events.SaveDoneEvent e)
        {
            this.HasChanges = false;
            if (e.SaveEvent == null || e.SaveEvent.CloseOnSucces)
            {
                this.Close();
            }
            else if (RadProgram.ribclass != null)
            {
                RadProgram.ribclass.OnOpenForm();
            }
        }

        /// <summary>
        /// Computed from the view model, not from the base flag: true when any reference function's
        /// ObjectState differs from Unchanged. The setter reaches only the base class.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                return this.ViewModel != null && this.ViewModel.SalePriceReferenceFunctions.Any(x => x.ObjectState != State.ObjectState.Unchanged);
            }

            set => base.HasChanges = value;
        }

        #region ToolWindowContent

        /// <summary>
        /// Shows the shared detail host and returns it. A new bootstrapper, with fresh handlers,
        /// replaces the field only when tool window content exists.
        /// </summary>
        public override Control GetCustomToolWindowContent()
        {
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;
            if (RadProgram.ToolWindowContent != null)
            {
                this.detailsBootStrapper = new WinformsCaliburnBootstrapper<SalePriceReferenceFunctionDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                this.detailsBootStrapper.DisplayView();
                this.detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                this.detailsBootStrapper.KeyDownEvent += this.mdiChild_KeyDown_Input;
            }

            return RadProgram.DetailsElementHost;
        }

        /// <summary>
        /// On detail load, applies theme and translations, then copies functions, reference tables
        /// and the selected function from the list view model while the busy indicator is up.
        /// </summary>
        private void DetailsBootStrapperViewLoaded(object sender, System.EventArgs e)
        {
            if (this.detailsBootStrapper?.ViewModel != null)
            {
                this.detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
                this.detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
                this.detailsBootStrapper.ViewModel.TranslateNow();
                this.detailsBootStrapper.ViewModel.Functions = this.ViewModel.Functions;
                this.detailsBootStrapper.ViewModel.SalePriceReferenceTables = this.ViewModel.SalePriceReferenceTables;
                this.detailsBootStrapper.ViewModel.SelectedSalePriceReferenceFunction = this.ViewModel.SelectedSalePriceReferenceFunction;
                this.detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }

        public override void DetailsViewDisplayed()
        {
            ConfigValueChanged();
        }

        /// <summary>
        /// Skips work while the details window is closed or the detail view model is absent;
        /// otherwise repeats the data copy from the load handler without theme or translation.
        /// </summary>
        public void ConfigValueChanged()
        {
            if (RadMain.Instance.DetailsWindowOpen == false)
            {
                return;
            }

            if (this.detailsBootStrapper?.ViewModel == null)
            {
                return;
            }

            this.detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
            this.detailsBootStrapper.ViewModel.Functions = this.ViewModel.Functions;
            this.detailsBootStrapper.ViewModel.SalePriceReferenceTables = this.ViewModel.SalePriceReferenceTables;
            this.detailsBootStrapper.ViewModel.SelectedSalePriceReferenceFunction = this.ViewModel.SelectedSalePriceReferenceFunction;
            this.detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
        }

        void global::Caliburn.Micro.IHandle<Events.SelectionChangedEvent>.Handle(Events.SelectionChangedEvent message)
        {
            // Messages meant for other view model types are ignored.
            if (message.ViewModelType != this.ViewModel.GetType())
            {
                return;
            }

            ConfigValueChanged();

            // Ribbon notification happens after the detail view refresh, and only when a ribbon
            // class is available.
            jalvoTra.RibbonClasses.RibbonClass ribbonClass = RadProgram?.GetRibbonClass;
            if (ribbonClass != null)
            {
                ribbonClass.OnSelectedRowChanged();
            }
        }

        #endregion ToolWindowContent

        /// <summary>
        /// Clean up any init resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container only for explicit disposal and only when it was
            // created.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            this.Text = "SalePriceReferenceFunctionListView";
        }

        #endregion Windows Form Designer generated code
    }
}
