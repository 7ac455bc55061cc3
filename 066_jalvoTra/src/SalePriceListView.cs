/*
 * Hosts a sale-price list view model inside a Windows Forms window and keeps a separate detail
 * view, shown in RadProgram.DetailsElementHost, in step with the list's selection. When the list
 * bootstrapper finishes loading, OnBootStrapperViewLoaded subscribes to the event aggregator,
 * pushes filters and company into the view model, wires the filter callbacks, replays any layout
 * that arrived early, applies the current search and creates the detail bootstrapper. Selection
 * messages from this view model refresh the detail view and the ribbon. Save-done messages either
 * close the window or call the ribbon's OnOpenForm. Layouts travel as strings, converted to and
 * from streams held by the view model.
 */
namespace jalvoTra
{
    using Autofac;

    using jalvoTra.RibbonClasses;

    using elbeLix;

    using static SalePricesWPF.Delegates;
    using SalePricesWPF.Models;
    using SalePricesWPF.Presentations;
    using SalePricesWPF.ViewModels;
    using SalePricesWPF.ViewModels.Dialogs;

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;

    using Telerik.WinControls.UI;

    using WpfWinforms;

    using State = WpfControls.Layout;
    using System.IO;

    public class SalePriceListView : WpfForm<SalePriceListViewModel>, global::Caliburn.Micro.IHandle<Events.SaveDoneEvent>,
                                       global::Caliburn.Micro.IHandle<Events.SelectionChangedEvent>
    {
        /// <summary>
        /// Drives the detail view model inside RadProgram.DetailsElementHost. It is created in
        /// OnBootStrapperViewLoaded when still null, and replaced each time
        /// GetCustomToolWindowContent runs while tool window content exists.
        /// </summary>
        protected WinformsCaliburnBootstrapper<SalePriceDetailViewModel> detailsBootStrapper;

        /// <summary>
        /// Set only near the end of the list bootstrapper's load; until then SetLayoutData stores
        /// layouts in the layout field instead of passing them to the view model.
        /// </summary>
        private bool bootStrapperIsReady = false;

        /// <summary>
        /// Layout received before the view was ready. The last such call wins, and the field is
        /// cleared once the layout is replayed.
        /// </summary>
        private string layout = null;

        private System.ComponentModel.IContainer components = null;

        public SalePriceListView(Autofac.IContainer container)
            : base(container)
        {
        }

        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();

            // Subscribing registers both IHandle implementations, so SaveDoneEvent and
            // SelectionChangedEvent messages reach this form.
            if (EventSender != null)
            {
                EventSender.Subscribe(this);
            }

            if (ViewModel != null)
            {
                // Filters are keyed by Identity; ToDictionary throws if two filters share an
                // Identity.
                Dictionary<string, List<string>> filter = Filter.ToDictionary(x => x.Identity, x => x.StringValues);
                ViewModel.Filters = filter;
                ViewModel.CompanyId = Helper.CurrentCompany;
                // These callbacks let the view model rewrite or hide filter controls on the host;
                // see ViewModel_ChangeFilterContent and ViewModel_HideFilter.
                ViewModel.ChangeFilterContent += new ChangeFilterContent(ViewModel_ChangeFilterContent);
                ViewModel.HideFilter += new HideFilter(ViewModel_HideFilter);
            }

            this.OnThemeChanged();
            // The flag must be set before the replay below, otherwise SetLayoutData would store
            // the layout again instead of applying it.
            this.bootStrapperIsReady = true;
            if (!string.IsNullOrWhiteSpace(this.layout))
            {
                SetLayoutData(this.layout);
                this.layout = null;
            }
            this.OnThemeChanged();
            var search = RadProgram.Search;
            // A search already present in the shared search box is applied to this newly loaded
            // list.
            if (!string.IsNullOrWhiteSpace(search))
            {
                RadProgram.Search = search;
                this.OnRefreshBySearchBox(search);
            }
            // The bootstrapper is built only when missing, so one already created by
            // GetCustomToolWindowContent is kept.
            if (this.detailsBootStrapper == null)
            {
                this.detailsBootStrapper = new WinformsCaliburnBootstrapper<SalePriceDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                this.detailsBootStrapper.DisplayView();
                this.detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                this.detailsBootStrapper.KeyDownEvent += this.mdiChild_KeyDown_Input;
            }

            // Runs last, after filters, company, layout and search are in place.
            ViewModel?.UpdateContent();
        }

        /// <summary>
        /// Returns an empty string when there is no view model or it yields no layout stream;
        /// otherwise reads the stream from its current position to the end.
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
        /// Before load, any string (even a blank one) is stored for later. After load, null or
        /// whitespace input is ignored, and other text is encoded as UTF-8 into a memory stream for
        /// the view model. Example: two calls before load leave only the second string to be
        /// replayed.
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
        /// Clears the base change flag, then closes the form when the message carries no save
        /// details or asks to close on success; otherwise it calls OnOpenForm on the ribbon when
        /// one exists.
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
        /// The getter does not read the base flag: it is true as soon as any sale price has an
        /// ObjectState other than Unchanged, and false with no view model. The setter only forwards
        /// to the base class.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                return this.ViewModel != null && this.ViewModel.SalePrices.Any(x => x.ObjectState != State.ObjectState.Unchanged);
            }

            set => base.HasChanges = value;
        }

        #region ToolWindowContent

        /// <summary>
        /// Makes the shared detail host visible and returns it. When tool window content exists, a
        /// fresh detail bootstrapper replaces the field, and its handlers are attached to the new
        /// instance.
        /// </summary>
        public override Control GetCustomToolWindowContent()
        {
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;
            if (RadProgram.ToolWindowContent != null)
            {
                this.detailsBootStrapper = new WinformsCaliburnBootstrapper<SalePriceDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                this.detailsBootStrapper.DisplayView();
                this.detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                this.detailsBootStrapper.KeyDownEvent += this.mdiChild_KeyDown_Input;
            }

            return RadProgram.DetailsElementHost;
        }

        /// <summary>
        /// Runs when the detail view finishes loading. It copies the theme, translates, then hands
        /// over company lists, reference tables and the current selection from the list view model,
        /// with the busy indicator shown in between.
        /// </summary>
        private void DetailsBootStrapperViewLoaded(object sender, System.EventArgs e)
        {
            if (this.detailsBootStrapper?.ViewModel != null)
            {
                this.detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
                this.detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
                this.detailsBootStrapper.ViewModel.TranslateNow();
                this.detailsBootStrapper.ViewModel.Companies = ViewModel.Companies;
                this.detailsBootStrapper.ViewModel.CompanyGroups = ViewModel.CompanyGroups;
                this.detailsBootStrapper.ViewModel.ReferenceTables = this.ViewModel.ReferenceTables;
                this.detailsBootStrapper.ViewModel.SelectedSalePrice = this.ViewModel.SelectedSalePrice;
                this.detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }

        public override void DetailsViewDisplayed()
        {
            ConfigValueChanged();
        }

        /// <summary>
        /// Re-syncs the detail view with the list. It does nothing while the details window is
        /// closed or before the detail view model exists, and unlike the load handler it leaves
        /// theme and translations alone.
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
            this.detailsBootStrapper.ViewModel.Companies = ViewModel.Companies;
            this.detailsBootStrapper.ViewModel.CompanyGroups = ViewModel.CompanyGroups;
            this.detailsBootStrapper.ViewModel.ReferenceTables = this.ViewModel.ReferenceTables;
            this.detailsBootStrapper.ViewModel.SelectedSalePrice = this.ViewModel.SelectedSalePrice;
            this.detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
        }

        void global::Caliburn.Micro.IHandle<Events.SelectionChangedEvent>.Handle(Events.SelectionChangedEvent message)
        {
            // Other view models share the aggregator; only messages whose ViewModelType equals
            // this view model's runtime type are handled.
            if (message.ViewModelType != this.ViewModel.GetType())
            {
                return;
            }

            ConfigValueChanged();

            // After the detail view is updated, the ribbon is notified of the new row when one is
            // available.
            jalvoTra.RibbonClasses.RibbonClass ribbonClass = RadProgram?.GetRibbonClass;
            if (ribbonClass != null)
            {
                ribbonClass.OnSelectedRowChanged();
            }
        }

        #endregion ToolWindowContent

        #region Private Methods


        /// <summary>
        /// For each RadFilterViewItem whose combo ID matches filterId, builds a table with the old
        /// schema and assigns it as the DataSource. Each item becomes one row with Id and Name as
        /// its first two values. Example: three items give three rows; an empty list leaves an
        /// empty table.
        /// </summary>
        private void ViewModel_ChangeFilterContent(int filterId, List<Item> content)
        {
            foreach (IRadFilterViewItem filter in RadProgram.FilterView.Filters)
            {
                RadFilterViewItem item = filter as RadFilterViewItem;
                if (item == null)
                {
                    continue;
                }

                if (filter.ComboData.ID != filterId)
                {
                    continue;
                }
                // Copy keeps the columns, and Clear drops only the copy's rows, so the previous
                // DataSource is not modified.
                DataTable newDataSource = item.DataSource.Copy();
                newDataSource.Clear();
                content.ForEach(x =>
                {
                    DataRow row = newDataSource.NewRow();
                    row.ItemArray = new List<object> { x.Id, x.Name }.ToArray();
                    newDataSource.Rows.Add(row);

                });

                item.DataSource = newDataSource;
            }

        }

        /// <summary>
        /// Sets Visible to the opposite of hide on each matching RadFilterViewItem; other item
        /// types and IDs are skipped.
        /// </summary>
        private void ViewModel_HideFilter(int filterId, bool hide)
        {
            foreach (IRadFilterViewItem filter in RadProgram.FilterView.Filters)
            {
                RadFilterViewItem item = filter as RadFilterViewItem;
                if (item == null)
                {
                    continue;
                }

                if (filter.ComboData.ID != filterId)
                {
                    continue;
                }
                
                item.Visible = !hide;
            }
        }

        #endregion Private Methods

        /// <summary>
        /// Clean up any init resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on explicit disposal, and only if the container exists.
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
            this.Text = "SalePriceListView";
        }

        #endregion Windows Form Designer generated code
    }
}
