/*
 * Hosts the sale price data exchange history list view model in a WinForms window, with a details
 * view in the tool window kept in step with the list's selection. After the bootstrapped view
 * loads, it subscribes to the event aggregator, passes filters and company to the view model,
 * hooks the view model's filter change and hide events, applies a layout that arrived early,
 * reruns any pending search, creates the details bootstrapper and asks the view model to update
 * its content. Layout text is buffered in a field until the bootstrapper is ready. Selection
 * messages for this view model type update the details view and the ribbon, and a SaveDoneEvent
 * closes the window or refreshes the ribbon.
 */
using Autofac;
using Events;
using jalvoTra.RadFilter;
using jalvoTra.RibbonClasses;
using elbeLix;
using ResellerPBXStatus.Presentations;
using ResellerPBXStatus.ViewModels;
using ResellerPBXStatus.ViewModels.Dialogs;
using ResellerPBXStatus.Views.Dialogs;
using RunPrograms;
using ResellerPBXStatus.Views;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Xml.Serialization;
using Telerik.WinControls;
using Caliburn.Micro;
using Mobiles.ViewModels;
using WpfWinforms;
using SalePricesWPF.ViewModels.Dialogs;
using SalePricesWPF.ViewModels;
using SalePricesWPF.Models;
using Microsoft.AspNetCore.Http;

namespace jalvoTra
{
    public class SalePriceDataExchangeHistoryListView : WpfForm<SalePriceDataExchangeHistoryListViewModel>, IHandle<SaveDoneEvent>, IHandle<SelectionChangedEvent>
    {
        /// <summary>
        /// Details host bootstrapper. It is created on load only when still null and replaced in
        /// GetCustomToolWindowContent whenever ToolWindowContent exists.
        /// </summary>
        protected WinformsCaliburnBootstrapper<SalePriceDataExchangeHistoryDetailViewModel> detailsBootStrapper;

        private System.ComponentModel.IContainer components = null;

        public SalePriceDataExchangeHistoryListView(Autofac.IContainer container) : base(container)
        {

        }

        #region Set ViewModel Data

        /// <summary>
        /// Wait until bootstrapper is ready for loading layout
        /// </summary>
        private bool bootStrapperIsReady = false;

        /// <summary>
        /// Layout Sent after window is shown
        /// </summary>
        private string layout = null;

        /// <summary>
        /// The order matters: filters and handlers are in place and the layout is applied before
        /// UpdateContent runs, and the ready flag is raised before the buffered layout is replayed
        /// so it is applied and not buffered again.
        /// </summary>
        protected override void OnBootStrapperViewLoaded()
        {
            base.OnBootStrapperViewLoaded();

            EventSender?.Subscribe(this);

            if (ViewModel != null)
            {
                // Filters become a dictionary from Identity to their string values; a repeated
                // Identity would make ToDictionary throw an ArgumentException.
                var d = Filter.ToDictionary(x => x.Identity, x => x.StringValues);
                ViewModel.Filters = d;
                ViewModel.CompanyId = Helper.CurrentCompany;
                // The view model can rewrite a filter's choices or show and hide a filter through
                // these two handlers.
                ViewModel.ChangeFilterContent += ViewModel_ChangeFilterContent;
                ViewModel.HideFilter += ViewModel_HideFilter;
            }



            OnThemeChanged();

            bootStrapperIsReady = true;

            if (!String.IsNullOrWhiteSpace(layout))
            {
                SetLayoutData(layout);

                layout = null;
            }

            OnThemeChanged();

            // A non-blank search already in the search box is written back and used to refresh the
            // list.
            var search = RadProgram.Search;

            if (!String.IsNullOrWhiteSpace(search))
            {
                RadProgram.Search = search;

                OnRefreshBySearchBox(search);
            }

            // The null check creates the details bootstrapper only once; its ViewLoaded handler
            // fills the details view and its key presses go to the form's key handler.
            if (detailsBootStrapper == null)
            {
                detailsBootStrapper =
                    new WinformsCaliburnBootstrapper<SalePriceDataExchangeHistoryDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();

                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }

            // Called last, once filters, company, layout and search are in place.
            ViewModel?.UpdateContent();
        }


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
            // Before the bootstrapper is ready only the latest value is kept. After that, a
            // non-blank layout is encoded as UTF-8 and passed on as a memory stream.
            if (!bootStrapperIsReady)
            {
                layout = layoutData;
            }
            else if (ViewModel != null && !String.IsNullOrWhiteSpace(layoutData))
            {
                var bytes = System.Text.Encoding.UTF8.GetBytes(layoutData);
                var stream = new MemoryStream(bytes);
                ViewModel.SetLayout(stream);
            }
        }

        #endregion

        #region Form Functions

        void IHandle<SaveDoneEvent>.Handle(SaveDoneEvent e)
        {
            // Clears the change flag first; the window then closes when the event carries no save
            // details or asks to close on success, and otherwise the ribbon class is told to
            // refresh.
            HasChanges = false;

            if (e.SaveEvent == null || e.SaveEvent.CloseOnSucces)
            {
                Close();
            }
            else if (RadProgram.ribclass != null)
            {
                RadProgram.ribclass.OnOpenForm();
            }
        }

        public override bool HasChanges
        {
            // The getter always reports no changes; the setter still passes its value on to the
            // base form.
            get { return false; }
            set { base.HasChanges = value; }
        }

        #endregion

        #region details Function

        /// <summary>
        /// Creates a details view for selected row
        /// in listview
        /// </summary>
        /// <returns>Details element host that should be shown</returns>
        public override Control GetCustomToolWindowContent()
        {
            // Makes the details host visible with auto sizing off and builds a fresh details
            // bootstrapper when ToolWindowContent exists, replacing the field. The host is
            // returned in both cases.
            RadProgram.DetailsElementHost.Visible = true;
            RadProgram.DetailsElementHost.AutoSize = false;

            if (RadProgram.ToolWindowContent != null)
            {
                detailsBootStrapper =
                    new WinformsCaliburnBootstrapper<SalePriceDataExchangeHistoryDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
                detailsBootStrapper.DisplayView();

                detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
                detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            }
            return RadProgram.DetailsElementHost;
        }

        /// <summary>
        /// Fills the newly loaded details view model while its busy indicator is shown: theme,
        /// translations, then the selected history entry.
        /// </summary>
        private void DetailsBootStrapperViewLoaded(object sender, EventArgs e)
        {
            if (detailsBootStrapper?.ViewModel != null)
            {
                detailsBootStrapper.ViewModel.ShowBusyIndicator = true;

                detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;

                detailsBootStrapper.ViewModel.TranslateNow();
                detailsBootStrapper.ViewModel.SelectedSalePriceDataExchangeHistory =
                    ViewModel.SelectedSalePriceDataExchangeHistory;

                detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
            }
        }

        public override void DetailsViewDisplayed()
        {
            ConfigValueChanged();
        }

        /// <summary>
        /// Leaves early when the details window is closed or the details view model is missing;
        /// otherwise copies the current selection into it, with the busy indicator shown during the
        /// copy.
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

            detailsBootStrapper.ViewModel.SelectedSalePriceDataExchangeHistory =
                ViewModel.SelectedSalePriceDataExchangeHistory;

            detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
        }

        #endregion

        #region Eventhandlers

        /// <summary>
        /// Messages raised for other view model types are ignored. Matching ones update the details
        /// view first and then tell the ribbon class, when there is one, that the selected row has
        /// changed.
        /// </summary>
        void IHandle<SelectionChangedEvent>.Handle(SelectionChangedEvent message)
        {
            if (message.ViewModelType != ViewModel.GetType())
            {
                return;
            }

            ConfigValueChanged();

            RibbonClass ribbonClass = RadProgram?.GetRibbonClass;

            if (ribbonClass != null)
            {
                ribbonClass.OnSelectedRowChanged();
            }
        }

        /// <summary>
        /// Update filter options
        /// </summary>
        private void ViewModel_ChangeFilterContent(int filterId, List<Item> content)
        {
            // Each RadFilterViewItem whose combo ID equals filterId gets a new data source; other
            // filters are left alone.
            foreach (var item in RadProgram.FilterView.Filters)
            {
                var filter = item as RadFilterViewItem;
                if (filter == null) continue;

                if (item.ComboData.ID == filterId)
                {
                    // Copy keeps the table's columns, and Clear then drops the copied rows, so
                    // only the new content remains.
                    var dt = filter.DataSource.Copy();
                    dt.Clear();

                    content.ForEach(x =>
                    {
                        var newRow = dt.NewRow();
                        // Each item fills the first two columns with its Id and Name; content with
                        // Id 3 and Name "A" yields a single row holding 3 and "A".
                        newRow.ItemArray = new List<object> { x.Id, x.Name }.ToArray();
                        dt.Rows.Add(newRow);
                    });

                    // The new table is assigned, not edited in place, so the filter receives a new
                    // data source object.
                    filter.DataSource = dt;
                }
            }
        }

        /// <summary>
        /// Hide filter option
        /// </summary>
        private void ViewModel_HideFilter(int filterId, bool hide)
        {
            // Shows or hides each RadFilterViewItem whose combo ID equals filterId; hide set to
            // true makes it invisible.
            foreach (var item in RadProgram.FilterView.Filters)
            {
                var filter = item as RadFilterViewItem;
                if (filter == null) continue;

                if (item.ComboData.ID == filterId)
                {
                    filter.Visible = !hide;
                }
            }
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
            Text = "SalePriceDataExchangeHistoryListView";
        }
    }
}
