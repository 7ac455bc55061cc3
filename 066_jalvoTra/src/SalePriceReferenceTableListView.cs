/*
 * Hosts the list of sale-price reference tables in a Windows Forms window, paired with a detail
 * view in RadProgram.DetailsElementHost that shows the selected table. The list bootstrapper's
 * load handler subscribes to the event aggregator, sets filters and company, replays an early
 * layout, applies any current search and creates the detail bootstrapper. Selection messages for
 * this view model copy only the selected table to the detail view and notify the ribbon. Save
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

    public class SalePriceReferenceTableListView : WpfForm<SalePriceReferenceTableListViewModel>, global::Caliburn.Micro.IHandle<Events.SaveDoneEvent>,
                                       global::Caliburn.Micro.IHandle<Events.SelectionChangedEvent>
    {
        /// <summary>
        /// Bootstrapper of the detail view model in the shared details host. It is built during
        /// load if null, and rebuilt by GetCustomToolWindowContent when tool window content exists.
        /// </summary>
        protected WinformsCaliburnBootstrapper<SalePriceReferenceTableDetailViewModel> detailsBootStrapper;

        /// <summary>
        /// Guards SetLayoutData: false until the load handler flips it, so earlier layouts are only
        /// stored.
        /// </summary>
        private bool bootStrapperIsReady = false;

        /// <summary>
        /// Pending layout string; later calls before load overwrite it, and it is reset after being
        /// applied.
        /// </summary>
        private string layout = null;

        private System.ComponentModel.IContainer components = null;

        public SalePriceReferenceTableListView(Autofac.IContainer container)
            : base(container)
        {
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();

            // Lets the aggregator deliver SaveDoneEvent and SelectionChangedEvent to this form.
            if (EventSender != null)
            {
                EventSender.Subscribe(this);
            }

            if (ViewModel != null)
            {
                // Duplicate Identity values among filters make ToDictionary throw.
                Dictionary<string, List<string>> filter = Filter.ToDictionary(x => x.Identity, x => x.StringValues);
                ViewModel.Filters = filter;
                ViewModel.CompanyId = Helper.CurrentCompany;
            }

            this.OnThemeChanged();
            // Set before the replay so that SetLayoutData applies the stored layout instead of
            // storing it again.
            this.bootStrapperIsReady = true;
            if (!string.IsNullOrWhiteSpace(this.layout))
            {
                SetLayoutData(this.layout);
                this.layout = null;
            }
            this.OnThemeChanged();
            var search = RadProgram.Search;
            // A non-blank search already in the shared box refreshes this list at once.
            if (!string.IsNullOrWhiteSpace(search))
            {
                RadProgram.Search = search;
                this.OnRefreshBySearchBox(search);
            }
            // Keeps any detail bootstrapper that already exists instead of creating a second one.
            if (this.detailsBootStrapper == null)
            {
                this.detailsBootStrapper = new WinformsCaliburnBootstrapper<SalePriceReferenceTableDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                this.detailsBootStrapper.DisplayView();
                this.detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                this.detailsBootStrapper.KeyDownEvent += this.mdiChild_KeyDown_Input;
            }
        }

        /// <summary>
        /// Gives an empty string when there is no view model or no layout stream; otherwise reads
        /// the rest of the stream.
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
        /// Before load, stores the text even if blank. After load, null or whitespace is ignored
        /// and other text reaches the view model as a UTF-8 memory stream.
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
        /// Resets the base change flag; closes when no save details came or CloseOnSucces is true,
        /// otherwise calls OnOpenForm on an existing ribbon.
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
        /// True when any reference table's ObjectState is not Unchanged, false with no view model;
        /// the base flag set through the setter is not read here.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                return this.ViewModel != null && this.ViewModel.SalePriceReferenceTables.Any(x => x.ObjectState != State.ObjectState.Unchanged);
            }

            set => base.HasChanges = value;
        }

        #region ToolWindowContent

        /// <summary>
        /// Returns the shared host after making it visible. With tool window content present, a new
        /// detail bootstrapper replaces the field.
        /// </summary>
        public override Control GetCustomToolWindowContent()
        {
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;
            if (RadProgram.ToolWindowContent != null)
            {
                this.detailsBootStrapper = new WinformsCaliburnBootstrapper<SalePriceReferenceTableDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                this.detailsBootStrapper.DisplayView();
                this.detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                this.detailsBootStrapper.KeyDownEvent += this.mdiChild_KeyDown_Input;
            }

            return RadProgram.DetailsElementHost;
        }

        /// <summary>
        /// On detail load, sets theme and translations, then passes only the selected reference
        /// table, with the busy indicator around the update.
        /// </summary>
        private void DetailsBootStrapperViewLoaded(object sender, System.EventArgs e)
        {
            if (this.detailsBootStrapper?.ViewModel != null)
            {
                this.detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
                this.detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
                this.detailsBootStrapper.ViewModel.TranslateNow();
                this.detailsBootStrapper.ViewModel.SelectedSalePriceReferenceTable = this.ViewModel.SelectedSalePriceReferenceTable;
                this.detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }

        public override void DetailsViewDisplayed()
        {
            ConfigValueChanged();
        }

        /// <summary>
        /// Returns early while the details window is closed or the detail view model is missing;
        /// otherwise copies the current selection.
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
            this.detailsBootStrapper.ViewModel.SelectedSalePriceReferenceTable = this.ViewModel.SelectedSalePriceReferenceTable;
            this.detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
        }

        void global::Caliburn.Micro.IHandle<Events.SelectionChangedEvent>.Handle(Events.SelectionChangedEvent message)
        {
            // Only messages from this view model's own runtime type are handled.
            if (message.ViewModelType != this.ViewModel.GetType())
            {
                return;
            }

            ConfigValueChanged();

            // The ribbon hears about the new row after the detail view is refreshed, when a ribbon
            // class exists.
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
            // The container is disposed only for explicit disposal and only when it was created.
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
            this.Text = "SalePriceReferenceTableDetailView";
        }

        #endregion Windows Form Designer generated code
    }
}
