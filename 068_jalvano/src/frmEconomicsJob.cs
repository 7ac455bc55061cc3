/*
 * Lists pending job headers and their lines from the database and drives an EconomicJob executer
 * that processes them, showing its progress in two grids. On load it fills the system dropdown and
 * a company table, then RefreshData loads headers that still have untransferred lines, plus those
 * lines, into DataTables. Play or Debug copies the toolbar settings into the executer and starts
 * it with dataHeaders and dataLines, and the executer reports back through the
 * IEconomicJobExecuter callbacks. Each callback drains the executer's locked id and error lists
 * into dataHeadersCopy, the table bound to the header grid, by setting a row's Status or removing
 * the row. Refresh is skipped and closing is refused while the executer runs.
 */
#region

using jalvoTra;
using elbeLix;
using jalvano.EconomicJobs;
using jalvano.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using Clipboard = System.Windows.Forms.Clipboard;

#endregion

namespace jalvano
{
    /// <summary>
    /// Form that is also the executer's callback target: it passes itself to executer.Start, and
    /// OnProgress, OnStopped and onError are called back on it.
    /// </summary>
    public class frmEconomicsJob : mdiChild, IEconomicJobExecuter
    {
        private Telerik.WinControls.UI.RadGridView radGridViewLines;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripPlay;
        private System.Windows.Forms.ToolStripButton toolStripStop;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private Telerik.WinControls.UI.RadGridView radGridViewHeader;
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Rows-per-chunk setting: copied to executer.RowsPerChunk in OnPlay and pushed again on
        /// change when the value is above 1; its default in InitializeComponent is 10.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripTextBox toolStripTextTotalInvoiced;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripTextBox toolStripTextTotalGbyr;
        private elbeLix.iRadDropDownList cmdEconomicSystem;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox txtErrors;
        private System.Windows.Forms.Label label1;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        /// <summary>
        /// Session count copied to executer.MaximumNumberOfSession in OnPlay; its default is 8.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numDegreeOfParallelism;
        private Telerik.WinControls.UI.RadLabel lblElapsed;
        private Telerik.WinControls.UI.RadLabel lblTotalRows;
        private Telerik.WinControls.UI.RadCheckBox checkBox1;
        private Telerik.WinControls.UI.RadLabel toolStripLabelTotal;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.ToolStripButton toolStripDebug;

        /// <summary>
        /// The one executer for the form's lifetime; its start, end, error and error-id lists are
        /// filled during a run and drained by test under a lock on each list.
        /// </summary>
        private readonly EconomicJob executer = new EconomicJobExecuterRest();
        /// <summary>
        /// Lines handed to executer.Start; OnStopped and getTimeRemaining read their Transferred
        /// flags.
        /// </summary>
        private DataTable dataLines = null;
        /// <summary>
        /// Separate lines table from the same query, used only as the source of dvLines for the
        /// lines grid.
        /// </summary>
        private DataTable dataLinesCopy = null;
        /// <summary>
        /// Headers handed to executer.Start, plus a client-side Status column; CalculateRowcount
        /// reads it.
        /// </summary>
        private DataTable dataHeaders = null;
        /// <summary>
        /// Copy of dataHeaders bound to the header grid; test changes Status and removes rows here
        /// only, so dataHeaders keeps every loaded header.
        /// </summary>
        private DataTable dataHeadersCopy = null;
        /// <summary>
        /// View over dataLinesCopy whose RowFilter follows the selected header; it is rebuilt when
        /// dataLinesCopy is replaced.
        /// </summary>
        private DataView dvLines = null;
        private Padding m_padding = new Padding(5, 0, 5, 0);
        /// <summary>
        /// Whole seconds counted by timer1 for the Elapsed label; reset only in RefreshData.
        /// </summary>
        private int secods = 0;
        public frmEconomicsJob()
        {
            InitializeComponent();
            ResetTextBox();
        }

        /// <summary>
        /// Fills the system dropdown for the logged-in operator and selects the first entry, if
        /// there is one, so OnPlay has a value. Then it loads the data and gives the executer its
        /// company table.
        /// </summary>
        private void frmEconomicsJob_Load(object sender, EventArgs e)
        {
            var login = new EconomicLogin();
            cmdEconomicSystem.ValueMember = "Id";
            cmdEconomicSystem.DisplayMember = "Name";
            cmdEconomicSystem.DataSource = MDIMain.GetDataTable("SELECT * FROM EconomicSystems (nolock) WHERE WLOPeratorID = @wloperator order by Id", "@wloperator", Helper.loginResult.System.WLOperatorId);
            if (cmdEconomicSystem.Items.Count > 0)
                cmdEconomicSystem.SelectedIndex = 0;
            // Hooked here rather than in InitializeComponent; it draws the Status icons in the
            // header grid's row header.
            radGridViewHeader.ViewCellFormatting += new CellFormattingEventHandler(this.radGridViewHeader_ViewCellFormatting);
            radGridViewLines.AutoSizeRows = true;
            RefreshData();

            executer.dtCompanies = MDIMain.GetDataTable("select Id, AccountNumber, NoVATEU, Name, Street, HouseNumber, ContactPerson, DistrictName, Country, Cvr, PostalCode, EAN, Email, Phone, InvoiceEmail from companies with (nolock) where WLOperatorId = @wloperator", "@wloperator", Helper.loginResult.System.WLOperatorId);
        }

        /// <summary>
        /// Reloads headers and lines for the logged-in operator and resets the view. All three
        /// queries filter by the operator's companies, and lines with Company equal to int.MaxValue
        /// are never loaded.
        /// </summary>
        private void RefreshData()
        {
            secods = 0;
            // For lines whose company has a non-empty EAN, a blank description becomes '-', the
            // text ' > Mobilnummer: ' is removed, and a null ProductNumber, Quantity or
            // UnitNetPrice becomes '99', 1 or 0. Lines of other companies keep their stored
            // values. Only untransferred lines are returned, ordered by header, company name and
            // Sort.
            dataLinesCopy = MDIMain.GetDataTable(@"SELECT l.[Id]
                                                        , l.[EconomicJobHeaderId]
                                                        , l.[Sort]
                                                        --,l.[Description]
                                                        --,l.[ProductNumber]
                                                        --,l.[UnitNumber]
                                                        --,l.[Quantity]
                                                        --,l.[UnitNetPrice]
                                                        , CASE WHEN (c.EAN IS NOT NULL AND c.EAN <> '') THEN
                                                               CASE WHEN LTRIM(RTRIM(l.[Description])) = '' OR l.[Company] = " + int.MaxValue + @" THEN '-' ELSE REPLACE (l.[Description], ' > Mobilnummer: ', '') END
                                                               ELSE l.[Description] 
                                                          END AS [Description]
                                                        , CASE WHEN (c.EAN IS NOT NULL AND  c.EAN <> '') THEN
                                                               CASE WHEN l.[ProductNumber] IS NULL OR l.[Company] = " + int.MaxValue + @" THEN '99' ELSE l.[ProductNumber] END
                                                               ELSE l.[ProductNumber]
                                                          END AS [ProductNumber]
                                                        , l.[UnitNumber]
                                                        , CASE WHEN (c.EAN IS NOT NULL AND  c.EAN <> '') THEN
                                                               CASE WHEN l.[Quantity] IS NULL OR l.[Company] = " + int.MaxValue + @" THEN 1 ELSE l.[Quantity] END
                                                               ELSE l.[Quantity]
                                                          END AS [Quantity]
                                                        , CASE WHEN (c.EAN IS NOT NULL AND  c.EAN <> '') THEN
                                                               CASE WHEN l.[UnitNetPrice] IS NULL OR l.[Company] = " + int.MaxValue + @" THEN 0 ELSE l.[UnitNetPrice] END
                                                               ELSE l.[UnitNetPrice]
                                                          END AS [UnitNetPrice]
                                                        , l.[DiscountAsPercent]
                                                        , l.[Transferred] 
                                                        , l.[Company]      
                                                    FROM EconomicsJobLines l with (nolock)
                                                    inner join EconomicsJobHeader h on h.Id = l.[EconomicJobHeaderId] and h.Company in (select Id from Companies with (nolock) Where wlOperatorId =  @wloperator)
                                                    left join Companies c on c.id = l.company
                                                    where  l.Transferred = 0 and l.company <> " + int.MaxValue + @"
                                                    order by  l.EconomicJobHeaderId,  c.name, l.Sort", "@wloperator", Helper.loginResult.System.WLOperatorId);
            // Same selection and column rules as dataLinesCopy; this table goes to the executer,
            // while the other one feeds the grid.
            dataLines = MDIMain.GetDataTable(@" SELECT  l.[Id]
                                                      , l.[EconomicJobHeaderId]
                                                      , l.[Sort]
                                                      , CASE WHEN (c.EAN IS NOT NULL AND c.EAN <> '') THEN
                                                             CASE WHEN LTRIM(RTRIM(l.[Description])) = '' OR l.[Company] = " + int.MaxValue + @" THEN '-' ELSE REPLACE (l.[Description], ' > Mobilnummer: ', '') END
                                                             ELSE l.[Description] 
                                                        END AS [Description]
                                                      , CASE WHEN (c.EAN IS NOT NULL AND  c.EAN <> '') THEN
                                                             CASE WHEN l.[ProductNumber] IS NULL OR l.[Company] = " + int.MaxValue + @" THEN '99' ELSE l.[ProductNumber] END
                                                             ELSE l.[ProductNumber]
                                                        END AS [ProductNumber]
                                                      , l.[UnitNumber]
                                                      , CASE WHEN (c.EAN IS NOT NULL AND  c.EAN <> '') THEN
                                                             CASE WHEN l.[Quantity] IS NULL OR l.[Company] = " + int.MaxValue + @" THEN 1 ELSE l.[Quantity] END
                                                             ELSE l.[Quantity]
                                                        END AS [Quantity]
                                                      , CASE WHEN (c.EAN IS NOT NULL AND  c.EAN <> '') THEN
                                                             CASE WHEN l.[UnitNetPrice] IS NULL OR l.[Company] = " + int.MaxValue + @" THEN 0 ELSE l.[UnitNetPrice] END
                                                             ELSE l.[UnitNetPrice]
                                                        END AS [UnitNetPrice]
                                                      , l.[DiscountAsPercent]
                                                      , l.[Transferred] 
                                                      , l.[Company] 
                                                FROM EconomicsJobLines l with (nolock)
                                                inner join EconomicsJobHeader h on h.Id = l.[EconomicJobHeaderId] and h.Company in (select Id from Companies with (nolock) Where wlOperatorId =  @wloperator)
                                                left join Companies c on c.id = l.company
                                                where  l.Transferred = 0 and l.company <> " + int.MaxValue + @"
                                                order by  l.EconomicJobHeaderId, c.name, l.Sort", "@wloperator", Helper.loginResult.System.WLOperatorId);

            // LineTotal sums every line of the header, transferred or not, as quantity times the
            // discounted unit price, rounded to two decimals: quantity 2, price 100 and 10%
            // discount give 2 * (100 - 10) = 180.00. Only headers with at least one untransferred
            // line are returned.
            dataHeaders = MDIMain.GetDataTable(@"SELECT  Companies.Name as CompanyName
                                                       , EconomicsJobHeader.[Id]
                                                       , EconomicsJobHeader.[LineType]
                                                       , EconomicsJobHeader.[Company]
                                                       , EconomicsJobHeader.[Heading]
                                                       , EconomicsJobHeader.[TextLine1]
                                                       , EconomicsJobHeader.[TextLine2]
                                                       , EconomicsJobHeader.[Created]
                                                       , EconomicsJobHeader.[CreatedUser]
                                                       , (SELECT CAST(SUM(CASE WHEN ISNULL(DiscountAsPercent, 0) = 0.00 THEN Quantity * UnitNetPrice ELSE Quantity * (UnitNetPrice - (UnitNetPrice * ISNULL(DiscountAsPercent, 0) / 100)) END) AS DECIMAL(18,2)) FROM EconomicsJobLines (NOLOCK) WHERE EconomicsJobLines.EconomicJobHeaderID = EconomicsJobHeader.Id) AS LineTotal
                                                 FROM [PBXdata].[dbo].[EconomicsJobHeader] with (nolock) 
                                                 left join companies with (nolock) on companies.Id = EconomicsJobHeader.Company
                                                 Where Exists ( select * from EconomicsJobLines with (nolock) where  EconomicsJobLines.Transferred = 0 and EconomicsJobLines.EconomicJobHeaderId = EconomicsJobHeader.Id)
                                                 and EconomicsJobHeader.Company in (select Id from Companies with (nolock) Where wlOperatorId =  @wloperator)
                                                 order by EconomicsJobHeader.Id", "@wloperator", Helper.loginResult.System.WLOperatorId);
            // Status starts null, which the row header shows as the waiting icon; test later sets
            // it to 1 or 3.
            dataHeaders.Columns.Add("Status", typeof(int));
            // Copied after Status is added so the bound copy has the column as well.
            dataHeadersCopy = dataHeaders.Copy();
            radGridViewHeader.DataSource = dataHeadersCopy;
            radGridViewHeader.BestFitColumns();

            CalculateRowcount();
            toolStripPlay.Enabled = dataHeaders.Rows.Count > 0;
            toolStripDebug.Enabled = toolStripPlay.Enabled;
            toolStripStop.Enabled = false;
            // Called with nulls to rebind the lines grid to the new dataLinesCopy for whatever
            // header row is now current.
            radGridViewHeader_CurrentRowChanged(null, null);
        }
        /// <summary>
        /// Counts headers whose Status is null or 1 and sums LineTotal over dataHeaders, so these
        /// labels describe the loaded set and ignore rows that test removes from the copy.
        /// </summary>
        private void CalculateRowcount()
        {
            lblTotalRows.Text = "Rows : " + dataHeaders.AsEnumerable().Where(c => c.IsNull("Status") || (int)c["Status"] == 1).Count().ToString();
            toolStripLabelTotal.Text = "Total : " + dataHeaders.AsEnumerable().Sum(x => (decimal)x["LineTotal"]);
        }

        /// <summary>
        /// Picks the row header icon from Status: null shows waiting, 1 the pause icon, 2 the ok
        /// icon and 3 the fail icon; any other value leaves the image unchanged.
        /// </summary>
        private void radGridViewHeader_ViewCellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (e.CellElement is GridRowHeaderCellElement)
            {
                // Negative indexes are not data rows and have no DataRowView behind them.
                if (e.RowIndex >= 0)
                {
                    var drv = e.Row.DataBoundItem as DataRowView;
                    DataRow row = null;
                    row = drv.Row;
                    // Reading a field of a deleted DataRow throws, so such rows get no icon.
                    if (row.RowState != DataRowState.Deleted)
                    {
                        e.CellElement.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
                        e.CellElement.ImageLayout = System.Windows.Forms.ImageLayout.Zoom;
                        if (row.IsNull("Status"))
                            e.CellElement.Image = Resources.waiting;
                        else if ((int)row["Status"] == 1)
                            e.CellElement.Image = Resources.Pause_Normal_Red_icon;
                        else if ((int)row["Status"] == 2)
                            e.CellElement.Image = Resources.Ok_icon;
                        else if ((int)row["Status"] == 3)
                            e.CellElement.Image = Resources.fail_icon;
                    }
                }
            }
        }


        /// <summary>
        /// RefreshData replaces dataHeaders, dataLines and the grid sources, so while a run is in
        /// progress the request is ignored and the tables passed to Start stay in place.
        /// </summary>
        public override void OnRefresh(ipoRefreshReason reason)
        {
            if (!executer.IsRunning)
            {
                try
                {
                    Cursor = Cursors.WaitCursor;
                    RefreshData();
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Shows only the lines of the selected header. The DataView is built once per loaded lines
        /// table and only its filter changes afterwards, so the column setup runs once per load.
        /// </summary>
        private void radGridViewHeader_CurrentRowChanged(object sender, CurrentRowChangedEventArgs e)
        {
            if (radGridViewHeader.CurrentRow == null)
            {
                radGridViewLines.DataSource = null;
            }
            else
            {
                var currentRow = GetHeaderRow();
                if (currentRow.RowState == DataRowState.Deleted)
                    return;

                // For header Id 42 the filter is "EconomicJobHeaderId  = 42".
                var filter = "EconomicJobHeaderId  = " + currentRow["Id"];
                if (dvLines == null || dvLines.Table != dataLinesCopy)
                {
                    dvLines = new DataView(dataLinesCopy);
                    dvLines.RowFilter = filter;
                    radGridViewLines.DataSource = dvLines;
                    radGridViewLines.Columns["Id"].IsVisible = false;
                    radGridViewLines.Columns["EconomicJobHeaderId"].IsVisible = false;
                    radGridViewLines.Columns["EconomicJobHeaderId"].HeaderText = "No";
                }
                else
                    dvLines.RowFilter = filter;
                radGridViewLines.BestFitColumns();
            }
        }

        /// <summary>
        /// Assumes the header grid has a current row bound to a DataRowView; callers check
        /// CurrentRow for null first.
        /// </summary>
        private DataRow GetHeaderRow()
        {
            var drv = radGridViewHeader.CurrentRow.DataBoundItem as DataRowView;
            DataRow row = null;
            row = drv.Row;
            return row;
        }

        /// <summary>
        /// Always reports no changes; the setter still forwards the value to the base class.
        /// </summary>
        public override bool HasChanges
        {
            get => false;
            set
            {
                base.HasChanges = value;
                
            }
        }

        /// <summary>
        /// Executer callback for the end of a run. Invoke runs the body on the form's thread, which
        /// owns the controls and the bound DataTable. Play and Debug come back only if some row in
        /// dataLines is still untransferred, and test drains whatever progress is still queued.
        /// </summary>
        public void OnStopped()
        {
            Invoke(new Action(() =>
            {
                toolStripStop.Enabled = false;
                numDegreeOfParallelism.Enabled = true;
                toolStripPlay.Enabled = dataLines.AsEnumerable().Any(x => !(bool)x["Transferred"]);
                toolStripDebug.Enabled = toolStripPlay.Enabled;
                timer1.Enabled = false;

                test();
               
                radGridViewHeader.Refresh();

                // When every header has been removed as finished, the lines grid is cleared as
                // well, because no row is current to filter on.
                if (radGridViewHeader.RowCount == 0)
                    radGridViewLines.DataSource = null;
            }));
        }

        /// <summary>
        /// Executer callback during a run; the two job ids are not read, because test takes all
        /// pending ids from the executer's lists instead.
        /// </summary>
        public void OnProgress(int? staringjobId, int? finishedjobid)
        {
            Invoke(new Action(() =>
            {
                test();
            }));
        }
        /// <summary>
        /// Copies each executer list inside its lock and clears it, then applies the ids outside
        /// the lock, so the executer is held up only while a list is copied. Started ids get Status
        /// 1, finished ids are removed from dataHeadersCopy, and failed ids get Status 3. Each id
        /// must still have a row in dataHeadersCopy, since Select returning no rows makes [0]
        /// throw; because removals come before the error ids are applied, an id in both the end and
        /// error lists has no row left by then.
        /// </summary>
        private void test()
        {
            List<int> startingJobidlist = new List<int>();
 
            lock (executer.StartJobIdList)
            {
                startingJobidlist.AddRange(executer.StartJobIdList);
                executer.StartJobIdList.Clear();
            }
 

            List<int> endJobidlist = new List<int>();
 
            lock (executer.EndJobIdList)
            {
                endJobidlist.AddRange(executer.EndJobIdList);
                executer.EndJobIdList.Clear();
            }
 

            List<string> errorList = new List<string>();
 
            lock (executer.ErrorList)
            {
                errorList.AddRange(executer.ErrorList);
                executer.ErrorList.Clear();
            }
 

            foreach (var startingjobId in startingJobidlist)
            {
                dataHeadersCopy.Select("Id = " + startingjobId)[0]["Status"] = 1;
            }
           
            foreach (var finishedjobid in endJobidlist)
            {
                dataHeadersCopy.Rows.Remove(dataHeadersCopy.Select("Id = " + finishedjobid)[0]);
            }

            var errorIdList = new List<int>();

 
            lock (executer.ErrorJobIdList)
            {
                errorIdList.AddRange(executer.ErrorJobIdList);
                executer.ErrorJobIdList.Clear();
            }
 

            foreach (var startingjobId in errorIdList)
            {
                dataHeadersCopy.Select("Id = " + startingjobId)[0]["Status"] = 3;
            }
            

            if (errorList.Count > 0)
            {
                foreach (var item in errorList)
                {
                    // An error already present in the text box, even as part of a longer entry, is
                    // not appended again.
                    if (!txtErrors.Text.Contains(item))
                        txtErrors.Text += string.Join(Environment.NewLine, new[] { item }) + Environment.NewLine;
                }
                errorList.Clear();
            }

            // Counts headers still waiting or started; finished rows are gone and failed rows hold
            // 3, so neither is counted.
            lblTotalRows.Text = "Rows: " + dataHeadersCopy.AsEnumerable().Where(c => c.IsNull("Status") || (int)c["Status"] == 1).Count().ToString()
                + ", Remaining: " + getTimeRemaining();
            toolStripTextTotalInvoiced.Text = executer.TotalAmount.ToString("N2");
            toolStripTextTotalGbyr.Text = executer.TotalGbry.ToString("N2");
        }





  /// <summary>
  /// Applies the same draining and status updates as test and also repaints the header grid; it has
  /// to run on the form's thread because it changes bound data and controls.
  /// </summary>
  private void HandleOnprogress()
        {
            List<int> startingJobidlist = new List<int>();
            lock (executer.StartJobIdList)
            {
                startingJobidlist.AddRange(executer.StartJobIdList);
                executer.StartJobIdList.Clear();
            }

            List<int> endJobidlist = new List<int>();
            lock (executer.EndJobIdList)
            {
                endJobidlist.AddRange(executer.EndJobIdList);
                executer.EndJobIdList.Clear();
            }

            List<string> errorList = new List<string>();
            lock (executer.ErrorList)
            {
                errorList.AddRange(executer.ErrorList);
                executer.ErrorList.Clear();
            }

            foreach (var startingjobId in startingJobidlist)
            {
                dataHeadersCopy.Select("Id = " + startingjobId)[0]["Status"] = 1;
            }
           
            foreach (var finishedjobid in endJobidlist)
            {
                dataHeadersCopy.Rows.Remove(dataHeadersCopy.Select("Id = " + finishedjobid)[0]);
            }

            var errorIdList = new List<int>();
            lock (executer.ErrorJobIdList)
            {
                errorIdList.AddRange(executer.ErrorJobIdList);
                executer.ErrorJobIdList.Clear();
            }

            foreach (var startingjobId in errorIdList)
            {
                dataHeadersCopy.Select("Id = " + startingjobId)[0]["Status"] = 3;
            }

            if (errorList.Count > 0)
            {
                foreach (var item in errorList)
                {
                    if (!txtErrors.Text.Contains(item))
                        txtErrors.Text += string.Join(Environment.NewLine, new[] { item }) + Environment.NewLine;
                }
                errorList.Clear();
            }

            radGridViewHeader.Refresh();
            lblTotalRows.Text = "Rows: " + dataHeadersCopy.AsEnumerable().Where(c => c.IsNull("Status") || (int)c["Status"] == 1).Count().ToString()
                + ", Remaining: " + getTimeRemaining();
            toolStripTextTotalInvoiced.Text = executer.TotalAmount.ToString("N2");
            toolStripTextTotalGbyr.Text = executer.TotalGbry.ToString("N2");
        }

        /// <summary>
        /// Estimates the minutes left from the average time per processed line since
        /// executer.startTime, times the lines still untransferred in dataLines. Example: 200 lines
        /// left, 10 minutes elapsed and 50 lines processed give 200 * (10 / 50) = 40, shown as
        /// 00:40:00. Until the executer reports both processed lines and processed headers, it
        /// returns "Calculating... ".
        /// </summary>
        private string getTimeRemaining()
        {
            var remaining = new TimeSpan();
            double minutesRemaning = 0;
            if (executer.totalliheader_processed > 0 && executer.totallines_processed > 0)
            {
                minutesRemaning = dataLines.AsEnumerable().Where(x => !(bool)x["Transferred"]).Count() * (((DateTime.Now - executer.startTime).TotalMinutes) / executer.totallines_processed);

                // A per-header term is added only when the header grid is bound to a DataView; it
                // uses the view's row count and the average time per processed header.
                if(radGridViewHeader.DataSource is DataView)
                {
                    DataView dv = (DataView)radGridViewHeader.DataSource;
                    minutesRemaning += dv.Count * ((DateTime.Now - executer.startTime).TotalMinutes / executer.totalliheader_processed);
                }
                // Convert.ToInt32 rounds to the nearest whole minute, with ties going to the even
                // number.
                remaining = new TimeSpan(0, Convert.ToInt32(minutesRemaning), 0);
                return remaining.ToString();
            }
            return "Calculating... ";
        }

        private void toolStripPlay_Click(object sender, EventArgs e)
        {
            OnPlay(false);
        }

        private void toolStripDebug_Click(object sender, EventArgs e)
        {
            OnPlay(true);
        }
        /// <summary>
        /// Needs a selected economic system, whose value is cast to int as the executer's
        /// EconomicId. The buttons are switched to the running state before Start, and any
        /// exception from setup or Start is shown through Helper.ShowException.
        /// </summary>
        private void OnPlay(bool isDebugMode)
        {
            if (cmdEconomicSystem.SelectedValue == null)
            {
                RadMessageBox.Show("Economic System cannot be empty");
                return;
            }

            toolStripStop.Enabled = true;
            toolStripPlay.Enabled = false;
            toolStripDebug.Enabled = false;
            numDegreeOfParallelism.Enabled = true;
            try
            {
                executer.RowsPerChunk = Convert.ToInt32(numericUpDown1.Value);
                executer.MaximumNumberOfSession = Convert.ToInt32(numDegreeOfParallelism.Value);
                // Reads the Parallel checkbox, which starts checked in InitializeComponent.
                executer.IsParallel = checkBox1.Checked;
                executer.EconomicId = (int)cmdEconomicSystem.SelectedValue;

                // Passing this makes the form receive OnProgress, OnStopped and onError during the
                // run.
                executer.Start(this, isDebugMode, dataHeaders, dataLines);
                timer1.Enabled = true;
            }
            catch (Exception ex)
            {
                Helper.ShowException(ex);
            }
        }

        /// <summary>
        /// Executer error callback; Invoke shows the exception on the form's thread, since the
        /// caller may be on another thread.
        /// </summary>
        public void onError(Exception ex)
        {
            Invoke(new Action(() =>
            {
                Helper.ShowException(ex);
            }));
        }

        /// <summary>
        /// Returns false while the executer is running; otherwise the base class decides.
        /// </summary>
        public override bool FormClosing()
        {
            if (executer.IsRunning)
            {
                return false;
            }

            return base.FormClosing();
        }
        private void frmEconomicsJob_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Only asks the executer to stop; the controls are reset later, when the executer calls
        /// OnStopped.
        /// </summary>
        private void toolStripStop_Click(object sender, EventArgs e)
        {
            executer.Stop();
        }

        /// <summary>
        /// Fires every 1000 ms while a run is active; OnPlay enables the timer and OnStopped
        /// disables it.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            secods++;
            lblElapsed.Text = "Elapsed : " + new TimeSpan(0, 0, secods).ToString();
        }

        /// <summary>
        /// Values of 1 or less are not pushed here, though OnPlay still copies the box's value as
        /// it stands when a run starts.
        /// </summary>
        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            var newValue = Convert.ToInt32(numericUpDown1.Value);
            if (newValue > 1)
                executer.RowsPerChunk = newValue;
        }

        private void radGridViewHeader_Click(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Clears the two labels that RefreshData, the timer and test fill later.
        /// </summary>
        private void ResetTextBox()
        {
            lblElapsed.Text = "";
            lblTotalRows.Text = "";
        }

        /// <summary>
        /// Holds designer components such as timer1 so that Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout. The header grid has AutoGenerateColumns off and eight fixed columns
        /// sorted by LineType, so Status appears only as the row header icon. The lines grid is
        /// read-only with sorting off, and timer1 ticks once per second.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn5 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn6 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn7 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewDecimalColumn gridViewDecimalColumn1 = new Telerik.WinControls.UI.GridViewDecimalColumn();
            Telerik.WinControls.Data.SortDescriptor sortDescriptor1 = new Telerik.WinControls.Data.SortDescriptor();
            this.radGridViewLines = new Telerik.WinControls.UI.RadGridView();
            this.radGridViewHeader = new Telerik.WinControls.UI.RadGridView();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.checkBox1 = new Telerik.WinControls.UI.RadCheckBox();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.cmdEconomicSystem = new elbeLix.iRadDropDownList();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.numDegreeOfParallelism = new System.Windows.Forms.NumericUpDown();
            this.lblTotalRows = new Telerik.WinControls.UI.RadLabel();
            this.lblElapsed = new Telerik.WinControls.UI.RadLabel();
            this.toolStripLabelTotal = new Telerik.WinControls.UI.RadLabel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripPlay = new System.Windows.Forms.ToolStripButton();
            this.toolStripDebug = new System.Windows.Forms.ToolStripButton();
            this.toolStripStop = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextTotalInvoiced = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextTotalGbyr = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.txtErrors = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.splitter2 = new System.Windows.Forms.Splitter();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridViewLines)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridViewLines.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridViewHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridViewHeader.MasterTemplate)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdEconomicSystem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDegreeOfParallelism)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTotalRows)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblElapsed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolStripLabelTotal)).BeginInit();
            this.flowLayoutPanel2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radGridViewLines
            // 
            this.radGridViewLines.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radGridViewLines.Location = new System.Drawing.Point(0, 309);
            // 
            // 
            // 
            this.radGridViewLines.MasterTemplate.AllowAddNewRow = false;
            this.radGridViewLines.MasterTemplate.AllowDragToGroup = false;
            this.radGridViewLines.MasterTemplate.EnableGrouping = false;
            this.radGridViewLines.MasterTemplate.EnableSorting = false;
            this.radGridViewLines.MasterTemplate.ShowRowHeaderColumn = false;
            this.radGridViewLines.Name = "radGridViewLines";
            this.radGridViewLines.ReadOnly = true;
            this.radGridViewLines.Size = new System.Drawing.Size(972, 228);
            this.radGridViewLines.TabIndex = 15;
            this.radGridViewLines.Text = "radGridView2";
            // 
            // radGridViewHeader
            // 
            this.radGridViewHeader.BackColor = System.Drawing.SystemColors.Control;
            this.radGridViewHeader.Cursor = System.Windows.Forms.Cursors.Default;
            this.radGridViewHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.radGridViewHeader.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.radGridViewHeader.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radGridViewHeader.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radGridViewHeader.Location = new System.Drawing.Point(0, 30);
            // 
            // 
            // 
            this.radGridViewHeader.MasterTemplate.AllowAddNewRow = false;
            this.radGridViewHeader.MasterTemplate.AllowDragToGroup = false;
            this.radGridViewHeader.MasterTemplate.AutoGenerateColumns = false;
            gridViewTextBoxColumn1.EnableExpressionEditor = false;
            gridViewTextBoxColumn1.FieldName = "LineType";
            gridViewTextBoxColumn1.HeaderText = "Type";
            gridViewTextBoxColumn1.Name = "LineType";
            gridViewTextBoxColumn1.SortOrder = Telerik.WinControls.UI.RadSortOrder.Ascending;
            gridViewTextBoxColumn1.Width = 96;
            gridViewTextBoxColumn2.EnableExpressionEditor = false;
            gridViewTextBoxColumn2.FieldName = "CompanyName";
            gridViewTextBoxColumn2.HeaderText = "Company";
            gridViewTextBoxColumn2.Name = "Company";
            gridViewTextBoxColumn2.Width = 195;
            gridViewTextBoxColumn3.EnableExpressionEditor = false;
            gridViewTextBoxColumn3.FieldName = "Heading";
            gridViewTextBoxColumn3.HeaderText = "Heading";
            gridViewTextBoxColumn3.Name = "Heading";
            gridViewTextBoxColumn3.Width = 270;
            gridViewTextBoxColumn4.EnableExpressionEditor = false;
            gridViewTextBoxColumn4.FieldName = "TextLine1";
            gridViewTextBoxColumn4.HeaderText = "TextLine1";
            gridViewTextBoxColumn4.Name = "TextLine1";
            gridViewTextBoxColumn4.Width = 177;
            gridViewTextBoxColumn5.EnableExpressionEditor = false;
            gridViewTextBoxColumn5.FieldName = "TextLine2";
            gridViewTextBoxColumn5.HeaderText = "TextLine2";
            gridViewTextBoxColumn5.Name = "TextLine2";
            gridViewTextBoxColumn5.Width = 122;
            gridViewTextBoxColumn6.EnableExpressionEditor = false;
            gridViewTextBoxColumn6.FieldName = "Created";
            gridViewTextBoxColumn6.HeaderText = "Created";
            gridViewTextBoxColumn6.Name = "Created";
            gridViewTextBoxColumn6.Width = 102;
            gridViewTextBoxColumn7.EnableExpressionEditor = false;
            gridViewTextBoxColumn7.FieldName = "CreatedUser";
            gridViewTextBoxColumn7.HeaderText = "CreatedUser";
            gridViewTextBoxColumn7.Name = "CreatedUser";
            gridViewTextBoxColumn7.Width = 94;
            gridViewDecimalColumn1.FieldName = "LineTotal";
            gridViewDecimalColumn1.HeaderText = "LineTotal";
            gridViewDecimalColumn1.Name = "LineTotal";
            this.radGridViewHeader.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewTextBoxColumn1,
            gridViewTextBoxColumn2,
            gridViewTextBoxColumn3,
            gridViewTextBoxColumn4,
            gridViewTextBoxColumn5,
            gridViewTextBoxColumn6,
            gridViewTextBoxColumn7,
            gridViewDecimalColumn1});
            this.radGridViewHeader.MasterTemplate.EnableGrouping = false;
            sortDescriptor1.PropertyName = "LineType";
            this.radGridViewHeader.MasterTemplate.SortDescriptors.AddRange(new Telerik.WinControls.Data.SortDescriptor[] {
            sortDescriptor1});
            this.radGridViewHeader.Name = "radGridViewHeader";
            this.radGridViewHeader.ReadOnly = true;
            this.radGridViewHeader.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.radGridViewHeader.Size = new System.Drawing.Size(972, 276);
            this.radGridViewHeader.TabIndex = 17;
            this.radGridViewHeader.Text = "radGridView2";
            this.radGridViewHeader.CurrentRowChanged += new Telerik.WinControls.UI.CurrentRowChangedEventHandler(this.radGridViewHeader_CurrentRowChanged);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.numericUpDown1);
            this.flowLayoutPanel1.Controls.Add(this.checkBox1);
            this.flowLayoutPanel1.Controls.Add(this.radLabel1);
            this.flowLayoutPanel1.Controls.Add(this.cmdEconomicSystem);
            this.flowLayoutPanel1.Controls.Add(this.radLabel2);
            this.flowLayoutPanel1.Controls.Add(this.numDegreeOfParallelism);
            this.flowLayoutPanel1.Controls.Add(this.lblTotalRows);
            this.flowLayoutPanel1.Controls.Add(this.lblElapsed);
            this.flowLayoutPanel1.Controls.Add(this.toolStripLabelTotal);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(518, 3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(683, 24);
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(3, 3);
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(51, 20);
            this.numericUpDown1.TabIndex = 22;
            this.numericUpDown1.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // checkBox1
            // 
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Location = new System.Drawing.Point(60, 3);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(56, 18);
            this.checkBox1.TabIndex = 2;
            this.checkBox1.Text = "Parallel";
            this.checkBox1.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(122, 3);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(93, 18);
            this.radLabel1.TabIndex = 24;
            this.radLabel1.Text = "Economic System";
            // 
            // cmdEconomicSystem
            // 
            this.cmdEconomicSystem.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.cmdEconomicSystem.Location = new System.Drawing.Point(221, 3);
            this.cmdEconomicSystem.Name = "cmdEconomicSystem";
            this.cmdEconomicSystem.Size = new System.Drawing.Size(125, 20);
            this.cmdEconomicSystem.TabIndex = 23;
            // 
            // radLabel2
            // 
            this.radLabel2.Location = new System.Drawing.Point(352, 3);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(112, 18);
            this.radLabel2.TabIndex = 28;
            this.radLabel2.Text = "Degree of Parallelism";
            // 
            // numDegreeOfParallelism
            // 
            this.numDegreeOfParallelism.Location = new System.Drawing.Point(470, 3);
            this.numDegreeOfParallelism.Name = "numDegreeOfParallelism";
            this.numDegreeOfParallelism.Size = new System.Drawing.Size(50, 20);
            this.numDegreeOfParallelism.TabIndex = 29;
            this.numDegreeOfParallelism.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            // 
            // lblTotalRows
            // 
            this.lblTotalRows.Location = new System.Drawing.Point(526, 3);
            this.lblTotalRows.Name = "lblTotalRows";
            this.lblTotalRows.Size = new System.Drawing.Size(57, 18);
            this.lblTotalRows.TabIndex = 29;
            this.lblTotalRows.Text = "TotalRows";
            // 
            // lblElapsed
            // 
            this.lblElapsed.Location = new System.Drawing.Point(589, 3);
            this.lblElapsed.Name = "lblElapsed";
            this.lblElapsed.Size = new System.Drawing.Size(44, 18);
            this.lblElapsed.TabIndex = 29;
            this.lblElapsed.Text = "Elapsed";
            // 
            // toolStripLabelTotal
            // 
            this.toolStripLabelTotal.Location = new System.Drawing.Point(639, 3);
            this.toolStripLabelTotal.Name = "toolStripLabelTotal";
            this.toolStripLabelTotal.Size = new System.Drawing.Size(31, 18);
            this.toolStripLabelTotal.TabIndex = 25;
            this.toolStripLabelTotal.Text = "Total";
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.toolStrip1);
            this.flowLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(509, 24);
            this.flowLayoutPanel2.TabIndex = 1;
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripPlay,
            this.toolStripDebug,
            this.toolStripStop,
            this.toolStripLabel2,
            this.toolStripTextTotalInvoiced,
            this.toolStripLabel3,
            this.toolStripTextTotalGbyr,
            this.toolStripLabel1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(503, 24);
            this.toolStrip1.TabIndex = 18;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripPlay
            // 
            this.toolStripPlay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripPlay.Image = global::jalvano.Properties.Resources.Play_1_Hot_icon;
            this.toolStripPlay.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripPlay.Name = "toolStripPlay";
            this.toolStripPlay.Size = new System.Drawing.Size(23, 21);
            this.toolStripPlay.Text = "Run";
            this.toolStripPlay.Click += new System.EventHandler(this.toolStripPlay_Click);
            // 
            // toolStripDebug
            // 
            this.toolStripDebug.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDebug.Image = global::jalvano.Properties.Resources.Debug;
            this.toolStripDebug.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDebug.Name = "toolStripDebug";
            this.toolStripDebug.Size = new System.Drawing.Size(23, 21);
            this.toolStripDebug.Text = "Debug";
            this.toolStripDebug.Click += new System.EventHandler(this.toolStripDebug_Click);
            // 
            // toolStripStop
            // 
            this.toolStripStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripStop.Image = global::jalvano.Properties.Resources.Pause_Normal_Red_icon;
            this.toolStripStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripStop.Name = "toolStripStop";
            this.toolStripStop.Size = new System.Drawing.Size(23, 21);
            this.toolStripStop.Text = "Stop";
            this.toolStripStop.Click += new System.EventHandler(this.toolStripStop_Click);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(82, 21);
            this.toolStripLabel2.Text = "Total Invoiced";
            // 
            // toolStripTextTotalInvoiced
            // 
            this.toolStripTextTotalInvoiced.Name = "toolStripTextTotalInvoiced";
            this.toolStripTextTotalInvoiced.ReadOnly = true;
            this.toolStripTextTotalInvoiced.Size = new System.Drawing.Size(100, 24);
            this.toolStripTextTotalInvoiced.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(68, 21);
            this.toolStripLabel3.Text = "Total Gebyr";
            // 
            // toolStripTextTotalGbyr
            // 
            this.toolStripTextTotalGbyr.Name = "toolStripTextTotalGbyr";
            this.toolStripTextTotalGbyr.ReadOnly = true;
            this.toolStripTextTotalGbyr.Size = new System.Drawing.Size(100, 24);
            this.toolStripTextTotalGbyr.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(91, 21);
            this.toolStripLabel1.Text = "Rows per chunk";
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.txtErrors);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(975, 30);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(229, 507);
            this.panel2.TabIndex = 26;
            // 
            // txtErrors
            // 
            this.txtErrors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtErrors.Location = new System.Drawing.Point(0, 13);
            this.txtErrors.Multiline = true;
            this.txtErrors.Name = "txtErrors";
            this.txtErrors.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtErrors.Size = new System.Drawing.Size(229, 494);
            this.txtErrors.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(229, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Errors";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 515F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1204, 30);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(972, 30);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 507);
            this.splitter1.TabIndex = 27;
            this.splitter1.TabStop = false;
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter2.Location = new System.Drawing.Point(0, 306);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(972, 3);
            this.splitter2.TabIndex = 28;
            this.splitter2.TabStop = false;
            // 
            // frmEconomicsJob
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1204, 537);
            this.Controls.Add(this.radGridViewLines);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.radGridViewHeader);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "frmEconomicsJob";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "frmEconomicsJob";
            this.Load += new System.EventHandler(this.frmEconomicsJob_Load);
            this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.splitter1, 0);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.radGridViewHeader, 0);
            this.Controls.SetChildIndex(this.splitter2, 0);
            this.Controls.SetChildIndex(this.radGridViewLines, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridViewLines.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridViewLines)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridViewHeader.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridViewHeader)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdEconomicSystem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDegreeOfParallelism)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTotalRows)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblElapsed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolStripLabelTotal)).EndInit();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
