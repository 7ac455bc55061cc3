/*
 * Loads service-fee lines for one month and shows them in a Telerik pivot grid. The grid sums
 * Amount and InvoiceAmount by company, then service, then invoice text. The constructor resolves
 * the services from the container, builds the controls, configures the pivot and starts the first
 * load. Company changes and some refreshes start a load as well. GetData disables the grid and
 * shows a wait cursor on the UI thread. GetDateInternal then fetches data on a pool thread and
 * fills in company names and translated service labels. ShowLoaded marshals back to bind the grid,
 * and the grid's UpdateCompleted event re-enables it. The shared list ServiceFees is replaced on
 * each successful load.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac;
using ContractRating.Contracts.Enums;
using CustomerContracts.Interfaces.Services;
using CustomerContracts.Model;
using ErpService.Contracts.DTO;
using Telerik.Pivot.Core;
using Telerik.Pivot.Core.Aggregates;
using Telerik.Pivot.Core.Filtering;
using Telerik.WinControls;
using Telerik.WinControls.Localization;
using Telerik.WinControls.UI;
using Translations;
using ApiClients.CompanyAPI;

namespace jalvano
{
    using CommonDTO;
    public class frmServiceFeeContractPivotTable : jalvoTra.mdiChild
    {
        private readonly IServiceFeeService serviceFeeService;
        private readonly ApiClients.CompanyAPI.IERPCompanyClient companyClient;
        private readonly WPFDialogs.Interfaces.IDialogHandler dialogHandler;

        private System.Windows.Forms.BindingSource companiesBindingSource;
        private System.Windows.Forms.ToolStrip miniToolStrip;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private Telerik.WinControls.UI.RadPivotGrid radPivotGrid1;

        /// <summary>
        /// Replaced with a new list after each successful fetch. After a failed fetch it keeps the
        /// previous lines, which ShowLoaded binds again.
        /// </summary>
        List<ServiceFeeLine> ServiceFees = new List<ServiceFeeLine>();

        /// <summary>
        /// Day is always 1 here. A dated refresh replaces this value with its from-date as given,
        /// without resetting the day.
        /// </summary>
        private DateTime period = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
        //this gives us the current year and month

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// SetupPivot must follow InitializeComponent because it configures the radPivotGrid1
        /// instance created there. Any exception from setup or translation is caught and ignored,
        /// so the first load in OnCompanyChanged still starts.
        /// </summary>
        public frmServiceFeeContractPivotTable()
        {

            serviceFeeService = jalvoTra.IOC.diContainer.Resolve<IServiceFeeService>();
            companyClient = jalvoTra.IOC.diContainer.Resolve<IERPCompanyClient>();

            dialogHandler = jalvoTra.IOC.diContainer.Resolve<WPFDialogs.Interfaces.IDialogHandler>();

            InitializeComponent();
            try
            {
                SetupPivot();

                TranslateNow();
            }
            catch (Exception ex)
            {

            }
            OnCompanyChanged();
        }

        /// <summary>
        /// Reloads for the newly active company before notifying the base form.
        /// </summary>
        public override void OnCompanyChanged()
        {
            GetData();

            base.OnCompanyChanged();
        }

        private void SetupPivot()
        {
            // CurrentProvider is set through the type name, so it is static: the custom provider
            // applies to every pivot grid created from now on, not only this one.
            LocalizationProvider<PivotGridLocalizationProvider>.CurrentProvider = new jalvano.CustomPivotGridLoclizationProvider();

            // Sums InvoiceAmount with format "N", which shows group separators and the culture's
            // default decimals.
            PropertyAggregateDescription measure = new PropertyAggregateDescription();
            measure.AggregateFunction = new SumAggregateFunction();
            measure.CustomName = Translation.GetTranslation("Invoice Amount");
            measure.PropertyName = "InvoiceAmount";
            measure.StringFormat = "N";
            measure.StringFormatSelector = null;
            measure.TotalFormat = null;

            PropertyAggregateDescription measure2 = new PropertyAggregateDescription();
            measure2.AggregateFunction = new SumAggregateFunction();
            measure2.CustomName = Translation.GetTranslation("Amount");
            measure2.PropertyName = "Amount";
            measure2.StringFormat = null;
            measure2.StringFormatSelector = null;
            measure2.TotalFormat = null;

            // Add order sets display order: Amount comes before Invoice Amount.
            radPivotGrid1.AggregateDescriptions.Add(measure2);
            radPivotGrid1.AggregateDescriptions.Add(measure);

            // Places the measure names as a row level rather than as columns.
            radPivotGrid1.AggregatesLevel = 1;
            radPivotGrid1.AggregatesPosition = PivotAxis.Rows;

            PropertyFilterDescription descrption1 = new PropertyFilterDescription();
            PropertyFilterDescription descrption2 = new PropertyFilterDescription();
            PropertyGroupDescription descrption3 = new PropertyGroupDescription();
            PropertyGroupDescription descrption5 = new PropertyGroupDescription();

            GrandTotalComparer descrption3_1 = new GrandTotalComparer() { AggregateIndex = 3 };
            GrandTotalComparer descrption7 = new GrandTotalComparer() { AggregateIndex = 3 };
            GrandTotalComparer descrption8 = new GrandTotalComparer() { AggregateIndex = 3 };

            PropertyGroupDescription descrption6 = new PropertyGroupDescription();
            GroupNameComparer descrption6_1 = new GroupNameComparer();

            PropertyGroupDescription descrption10 = new PropertyGroupDescription();
            GrandTotalComparer descrption12 = new GrandTotalComparer();
            GroupNameComparer descrption13 = new GroupNameComparer();

            // These replace the designer's First positions for column totals, so no column grand
            // totals or subtotals appear.
            this.radPivotGrid1.AutoExpandRowHeaders = false;
            this.radPivotGrid1.ChartDataProvider.IncludeRowSubTotals = false;
            this.radPivotGrid1.ColumnGrandTotalsPosition = TotalsPos.None;
            this.radPivotGrid1.ColumnsSubTotalsPosition = TotalsPos.None;
            this.radPivotGrid1.ColumnWidth = 300;

            // Year and month are offered as filter fields. With a null Condition they exclude
            // nothing until the user picks values.
            descrption1.Condition = null;
            descrption1.CustomName = null;
            descrption1.PropertyName = "MonthYear.Year";

            descrption2.Condition = null;
            descrption2.CustomName = null;
            descrption2.PropertyName = "MonthYear.Month";
            this.radPivotGrid1.FilterDescriptions.Add(descrption1);
            this.radPivotGrid1.FilterDescriptions.Add(descrption2);


            this.radPivotGrid1.Location = new Point(3, 81);
            this.radPivotGrid1.Name = "radPivotGrid1";
            this.radPivotGrid1.RowGrandTotalsPosition = TotalsPos.None;


            // Descriptions 3, 10 and 5 become the row nesting in the order they are added below:
            // company, then service, then InvoiceText.
            descrption3.CustomName = Translation.GetTranslation("Company");
            descrption3.GroupComparer = descrption3_1;
            descrption3.GroupFilter = null;
            descrption3.PropertyName = "CompanyName";
            descrption3.ShowGroupsWithNoData = false;
            descrption3.SortOrder = Telerik.Pivot.Core.SortOrder.Ascending;

            descrption10.CustomName = Translation.GetTranslation("Service");
            descrption10.GroupComparer = descrption7;
            descrption10.PropertyName = "Service";
            descrption10.ShowGroupsWithNoData = false;
            descrption10.SortOrder = Telerik.Pivot.Core.SortOrder.Ascending;

            descrption5.CustomName = Translation.GetTranslation("Subscription");
            descrption5.GroupComparer = descrption8;
            descrption5.PropertyName = "InvoiceText";
            descrption5.ShowGroupsWithNoData = false;
            descrption5.SortOrder = Telerik.Pivot.Core.SortOrder.Ascending;

            this.radPivotGrid1.RowGroupDescriptions.Add(descrption3);
            this.radPivotGrid1.RowGroupDescriptions.Add(descrption10);
            this.radPivotGrid1.RowGroupDescriptions.Add(descrption5);

            this.radPivotGrid1.RowHeadersLayout = PivotLayout.Tabular;
            // Each company or service group shows its subtotal before its children.
            this.radPivotGrid1.RowsSubTotalsPosition = TotalsPos.First;
            this.radPivotGrid1.Size = new Size(1216, 594);
            this.radPivotGrid1.TabIndex = 0;
            this.radPivotGrid1.Text = "radPivotGrid1";


            // Set custom context menu with custom item
            RadItem contextMenuItem = new RadItem();
            contextMenuItem.Text = "test";
            radPivotGrid1.PivotGridElement.ContextMenu.Items.Add(contextMenuItem);

            this.radPivotGrid1.GroupElementCreating += new Telerik.WinControls.UI.PivotGroupElementCreatingEventHandler(this.radPivotGrid1_GroupElementCreating);
            this.radPivotGrid1.CellCreating += new Telerik.WinControls.UI.PivotCellCreatingEventHandler(this.radPivotGrid1_CellCreating);
            this.radPivotGrid1.UpdateCompleted += new System.EventHandler(this.radPivotGrid1_UpdateCompleted);
            this.radPivotGrid1.DoubleClick += new EventHandler(this.radPivotGrid1_DoubleClick);
        }

        /// <summary>
        /// Clears the text of every group header element as it is created. It also attaches the
        /// hover and leave handlers that switch the form's cursor between hand and default.
        /// </summary>
        private void radPivotGrid1_GroupElementCreating(object sender, PivotGroupElementCreatingEventArgs e)
        {
            e.GroupElement.MouseHover += new EventHandler(GroupElement_MouseHover);
            e.GroupElement.Text = "";
            e.GroupElement.MouseLeave += new EventHandler(GroupElement_MouseLeave);
        }

        private void GroupElement_MouseLeave(object sender, EventArgs e)
        {
            object element = sender;
            this.Cursor = Cursors.Default;
        }

        private void GroupElement_MouseHover(object sender, EventArgs e)
        {
            object element = sender;
            this.Cursor = Cursors.Hand;
        }

        private void radPivotGrid1_DoubleClick(object sender, EventArgs e)
        {
        }

        public override void OnPrint()
        {
            radPivotGrid1.Print(true);
            base.OnPrint();
        }

        public override void OnPrintPreview()
        {
            radPivotGrid1.PrintPreview();
            base.OnPrintPreview();
        }

        /// <summary>
        /// Resets the bar, which the designer starts at 100.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            toolStripProgressBar1.Value = 0;
        }

        /// <summary>
        /// Sets the loading state on the UI thread. ShowLoaded and radPivotGrid1_UpdateCompleted
        /// undo it. StartNew is not awaited, and the async void method returns at its first await,
        /// so GetDateInternal catches its own errors.
        /// </summary>
        private void GetData()
        {
            this.Cursor = Cursors.WaitCursor;
            radPivotGrid1.Enabled = false;
            toolStripLabel2.Text = Translation.GetTranslation("Loading");
            toolStripProgressBar1.Style = ProgressBarStyle.Marquee;
            Task.Factory.StartNew(() => GetDateInternal());
        }

        private async void GetDateInternal()
        {
            // Start time for the elapsed seconds shown in the status label.
            DateTime dtStart = DateTime.Now;

            // Shows the error, if any, then binds the grid to the list and shows the time taken.
            // After a failure that is the previous list: without a rebind UpdateCompleted would
            // not run, and the grid would stay disabled with a wait cursor.
            void ShowLoaded(Action showError)
            {
                // Invoke throws until the window handle exists. This loop blocks the pool thread in
                // 100 ms steps until the handle exists, which matters because the first load starts
                // from the constructor. A form closed meanwhile gets no handle, so the wait ends
                // there too.
                while (!this.IsHandleCreated && !this.IsDisposed)
                {
                    System.Threading.Thread.Sleep(100);
                }
                this.Invoke(new Action(() =>
                {
                    // The error dialog runs before the rebind, while the grid is still disabled.
                    showError?.Invoke();
                    radPivotGrid1.DataSource = ServiceFees;

                    TimeSpan ts = DateTime.Now - dtStart;
                    // The cast truncates: a load of 2.8 s shows "Idle after 2 sec.".
                    toolStripLabel2.Text = "Idle after " + (int)ts.TotalSeconds + " sec.";
                    toolStripProgressBar1.Style = ProgressBarStyle.Blocks;
                }));
            }

            try
            {
                // A null RadProgram gives a null filter, which loads only the active company. The
                // match ignores case and looks for a substring, so "ShowAllCompanies=1" also
                // selects all companies.
                string filter = RadProgram?.GetFilters(null);
                bool showAllCompanies = !string.IsNullOrEmpty(filter) && filter.ToLower().Contains("showallcompanies");

                ResponseDTO<List<ServiceFeeLine>> response;
                if (showAllCompanies)
                {
                    response = await serviceFeeService.GetServiceFees(jalvoTra.Helper.loginResult.System.WLOperatorId, period);
                }
                else
                {
                    response = await serviceFeeService.GetServiceFees(jalvoTra.Helper.loginResult.System.WLOperatorId, ActiveCompany, period);
                }


                // Returns without touching ServiceFees, so the grid is rebound to the previous
                // lines.
                if (!response.Success)
                {
                    ShowLoaded(() => dialogHandler.ShowErrors("Load Data", response.Errors));
                    return;
                }

                // Null data becomes an empty list, so formatting and binding still run and an
                // empty grid completes its update.
                ServiceFees = response.Data ?? new List<ServiceFeeLine>();

                // Runs on a pool thread with no UI synchronization context, which is why
                // ShowLoaded marshals with Invoke.
                await FormatServiceFees();

                ShowLoaded(null);
            }
            catch (Exception ex)
            {
                // If the form was closed, Invoke throws. That includes the success path: its
                // exception reaches the outer catch, whose second ShowLoaded throws again and is
                // ignored here, leaving the grid as it was.
                try
                {
                    ShowLoaded(() => MessageBox.Show(this, ex.Message, "Load Data", MessageBoxButtons.OK, MessageBoxIcon.Error));
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Removes lines of type None first, so they are neither named nor shown. The company list
        /// is fetched once per load and searched per line. A line whose CompanyId matches no
        /// company shows the id itself, so id 42 becomes "42".
        /// </summary>
        private async Task FormatServiceFees()
        {
            ServiceFees.RemoveAll(x => x.SubscriptionType == SubscriptionType.None);

            var companies = await companyClient.GetCompanies(jalvoTra.Helper.loginResult.System.WLOperatorId, false);

            foreach (var line in ServiceFees)
            {
                line.CompanyName = companies.Where(x => x.ID == line.CompanyId).FirstOrDefault()?.Name ?? line.CompanyId.ToString();

                switch (line.SubscriptionType)
                {
                    case SubscriptionType.Mobile:
                        line.Service = Translation.GetTranslation("Mobile");
                        break;
                    case SubscriptionType.DDI:
                        line.Service = Translation.GetTranslation("DDI");
                        break;
                    case SubscriptionType.Fax:
                        line.Service = Translation.GetTranslation("Fax");
                        break;
                    case SubscriptionType.FixedAmount:
                        line.Service = Translation.GetTranslation("Fixed Cost");
                        break;
                    case SubscriptionType.BroadBand:
                        line.Service = Translation.GetTranslation("Internet");
                        break;
                    case SubscriptionType.GroupExt:
                        line.Service = Translation.GetTranslation("Extension");
                        break;
                    case SubscriptionType.Tracker:
                        line.Service = Translation.GetTranslation("Uniq Tracker");
                        break;
                    case SubscriptionType.SMSGateway:
                        line.Service = Translation.GetTranslation("SMS Gateway");
                        break;
                    case SubscriptionType.Contract:
                        line.Service = Translation.GetTranslation("Contract");
                        break;
                    case SubscriptionType.ContractAdministrationFee:
                        line.Service = Translation.GetTranslation("Administration fee");
                        break;
                    // Types not listed keep whatever Service value the fetched line already had.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// The getter reports no changes whatever the setter stored, since the setter writes only
        /// to the base.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                return false;
            }
            set
            {
                base.HasChanges = value;
            }
        }

        /// <summary>
        /// Only Pro and Explicit reasons reload. Other reasons are ignored.
        /// </summary>
        public override void OnRefresh(jalvoTra.ipoRefreshReason reason)
        {
            if (reason == jalvoTra.ipoRefreshReason.Pro ||
                reason == jalvoTra.ipoRefreshReason.Explicit)
            {
                GetData();
            }

        }

        /// <summary>
        /// The period is stored even when the reason does not reload, so the next load uses it.
        /// toDate is ignored.
        /// </summary>
        public override void OnRefresh(jalvoTra.ipoRefreshReason reason, DateTime fromDate, DateTime? toDate)
        {
            this.period = fromDate;
            OnRefresh(reason);
        }

        /// <summary>
        /// Runs once the grid has rebuilt from the new DataSource. It finishes the cycle begun in
        /// GetData by fitting columns and re-enabling input.
        /// </summary>
        private void radPivotGrid1_UpdateCompleted(object sender, EventArgs e)
        {
            radPivotGrid1.PivotGridElement.BestFitHelper.BestFitColumns();

            radPivotGrid1.Enabled = true;
            this.Cursor = Cursors.Default;
        }

        private void radPivotGrid1_CellCreating(object sender, PivotCellCreatingEventArgs e)
        {
            e.CellElement.TextAlignment = ContentAlignment.MiddleRight;
        }

        /// <summary>
        /// Walks from the node up through its parents and returns the names leaf first. For
        /// subscription "X" under service "Mobile" under company "A", it gives [X, Mobile, A]. A
        /// null node gives null.
        /// </summary>
        private List<string> GetRowGroups(Telerik.Pivot.Core.IGroup node)
        {
            if (node == null) return null;

            List<string> list = new List<string>();
            list.Add((node.Name).ToString());
            if (node.Parent != null)
                list.AddRange(this.GetRowGroups(node.Parent));
            return list;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// radStatusStrip1 is not declared in this class, so it comes from the base form. Several
        /// pivot settings made here are then replaced by SetupPivot, which runs after this method.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.companiesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.miniToolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.radPivotGrid1 = new Telerik.WinControls.UI.RadPivotGrid();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.companiesBindingSource)).BeginInit();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPivotGrid1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 278);
            this.radStatusStrip1.Size = new System.Drawing.Size(483, 26);
            // 
            // miniToolStrip
            // 
            this.miniToolStrip.AccessibleName = "New item selection";
            this.miniToolStrip.AccessibleRole = System.Windows.Forms.AccessibleRole.ButtonDropDown;
            this.miniToolStrip.AutoSize = false;
            this.miniToolStrip.CanOverflow = false;
            this.miniToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.miniToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.miniToolStrip.Location = new System.Drawing.Point(179, 0);
            this.miniToolStrip.Name = "miniToolStrip";
            this.miniToolStrip.Size = new System.Drawing.Size(1222, 20);
            this.miniToolStrip.TabIndex = 2;
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(42, 17);
            this.toolStripLabel1.Text = "Status:";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(26, 17);
            this.toolStripLabel2.Text = "Idle";
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 17);
            this.toolStripProgressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.toolStripProgressBar1.Value = 100;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripLabel2,
            this.toolStripProgressBar1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 678);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1222, 20);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // radPivotGrid1
            // 
            this.radPivotGrid1.AggregatesLevel = 1;
            this.radPivotGrid1.AggregatesPosition = Telerik.Pivot.Core.PivotAxis.Rows;
            this.radPivotGrid1.AutoExpandRowHeaders = false;
            this.radPivotGrid1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radPivotGrid1.ColumnGrandTotalsPosition = Telerik.WinControls.UI.TotalsPos.First;
            this.radPivotGrid1.ColumnsSubTotalsPosition = Telerik.WinControls.UI.TotalsPos.First;
            this.radPivotGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radPivotGrid1.Location = new System.Drawing.Point(0, 0);
            this.radPivotGrid1.Name = "radPivotGrid1";
            // 
            // radPivotGrid1.RootElement
            // 
            this.radPivotGrid1.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 500, 500);
            this.radPivotGrid1.RowHeadersLayout = Telerik.WinControls.UI.PivotLayout.Tabular;
            this.radPivotGrid1.RowsSubTotalsPosition = Telerik.WinControls.UI.TotalsPos.First;
            this.radPivotGrid1.Size = new System.Drawing.Size(1222, 698);
            this.radPivotGrid1.TabIndex = 14;
            // 
            // frmServiceFeeContractPivotTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1222, 698);
            this.Controls.Add(this.radPivotGrid1);
            this.Name = "frmServiceFeeContractPivotTable";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "ERP - Pivot-Test";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.radPivotGrid1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.companiesBindingSource)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPivotGrid1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
