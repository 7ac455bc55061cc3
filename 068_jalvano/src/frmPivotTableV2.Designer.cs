using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Data;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Forms;
using elbeLix;
using Telerik.Pivot.Core;
using Telerik.WinControls;
using Telerik.WinControls.UI;

using System.Drawing;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI.Export;
using jalvoTra;

namespace jalvano
{
    public class frmPivotTableV2 : mdiChild
    {
        private DataTable CDRdataSource;
        private System.ComponentModel.IContainer components;
        private RadPivotGrid radPivotGrid1;
        private RadButton radButton1;
        private TableLayoutPanel FormLayoutPanel;
        private Panel panel1;
        private RadDateTimePicker radDateTimePicker1;
        private Label label2;
        private Label label1;
        private RadDateTimePicker radDateTimePicker2;
        private CheckBox companiesCheckBox;
        private BindingSource companiesBindingSource;
        private ToolStrip toolStrip1;
        private ToolStripLabel toolStripLabel1;
        private ToolStripLabel toolStripLabel2;
        private ToolStripProgressBar toolStripProgressBar1;
        private TableLayoutPanel ControlsTableLayoutPanel;
        private Panel panel3;
        private Panel toPeriodPanel;
        private CheckBox checkBox2;
        private Panel panel4;
        private Panel panel2;

        public frmPivotTableV2()
        {
            InitializeComponent();
            try
            {
                SetupPivot();
                TranslateNow();
            }
            catch (Exception)
            {
                
            }
            

            radDateTimePicker1.Value = DateTime.Now.AddDays(-DateTime.Now.Day).AddDays(1); // first day of the month
            radDateTimePicker2.Value = DateTime.Now.AddDays(-DateTime.Now.Day).AddMonths(1);
            OnCompanyChanged();
        }

        public override void OnCompanyChanged()
        {
            companiesCheckBox.Checked = false;
            GetData(ActiveCompany);

            base.OnCompanyChanged();
        }

        private void SetupPivot()
        {
            radPivotGrid1.AggregateDescriptions.Add(
            new PropertyAggregateDescription
            {
                AggregateFunction = null,
                CustomName = "Forbrug",
                PropertyName = "Duration"
            });
            radPivotGrid1.AggregateDescriptions.Add(
            new PropertyAggregateDescription
            {
                AggregateFunction = new SumAggregateFunction(),
                CustomName = "Salgspris",
                PropertyName = "InvoiceAmount"
            });
            radPivotGrid1.AggregateDescriptions.Add(
            new PropertyAggregateDescription
            {
                AggregateFunction = new SumAggregateFunction(),
                CustomName = "Kostpris",
                PropertyName = "CostAmount"
            });
            radPivotGrid1.AggregateDescriptions.Add(
            new PropertyAggregateDescription
            {
                AggregateFunction = new SumAggregateFunction(),
                CustomName = "IPN Kostpris",
                PropertyName = "IPNCost"
            });
            radPivotGrid1.AggregateDescriptions.Add(
                new PropertyAggregateDescription
                {
                    AggregateFunction = new SumAggregateFunction(),
                    CustomName = "DB",
                    PropertyName = "Profit"
                });
            radPivotGrid1.AggregateDescriptions.Add(
            new PropertyAggregateDescription
            {
                AggregateFunction = null,
                CustomName = "DB%",
                PropertyName = "ProfitPercentage"
            });
            radPivotGrid1.AggregateDescriptions.Add(
                new PropertyAggregateDescription
                {
                    AggregateFunction = new CountAggregateFunction(),
                    CustomName = "Abonnementer",
                    PropertyName = "Abonnement"
                });

            radPivotGrid1.AggregatesLevel = 1;
            radPivotGrid1.AggregatesPosition = PivotAxis.Columns;

            radPivotGrid1.AutoExpandRowHeaders = false;
            radPivotGrid1.ChartDataProvider.IncludeRowSubTotals = false;
            radPivotGrid1.ColumnGrandTotalsPosition = TotalsPos.None;
            radPivotGrid1.ColumnsSubTotalsPosition = TotalsPos.None;
            radPivotGrid1.ColumnWidth = 300;
            radPivotGrid1.FilterDescriptions.Add(new PropertyFilterDescription
            {
                Condition = null,
                CustomName = null,
                PropertyName = "MonthYear.Year"
            });
            radPivotGrid1.FilterDescriptions.Add(new PropertyFilterDescription
            {
                Condition = null,
                CustomName = null,
                PropertyName = "MonthYear.Month"
            });
            radPivotGrid1.Location = new System.Drawing.Point(3, 81);
            radPivotGrid1.Name = "radPivotGrid1";
            radPivotGrid1.RowGrandTotalsPosition = TotalsPos.None;
            radPivotGrid1.RowGroupDescriptions.Add(new PropertyGroupDescription
            {
                GroupComparer = new GroupNameComparer(),
                GroupFilter = null,
                CustomName = "Abonnementer",
                PropertyName = "Abonnement",
                ShowGroupsWithNoData = false,
                SortOrder = Telerik.Pivot.Core.SortOrder.Ascending
            });
            radPivotGrid1.RowGroupDescriptions.Add(new PropertyGroupDescription
            {
                CustomName = "Firma",
                GroupComparer = new GrandTotalComparer
                {
                    AggregateIndex = 3
                },
                GroupFilter = null,
                PropertyName = "CompanyName",
                ShowGroupsWithNoData = false,
                SortOrder = Telerik.Pivot.Core.SortOrder.Descending
            });
            radPivotGrid1.RowGroupDescriptions.Add(
                new PropertyGroupDescription
                {
                    CustomName = "Telefon",
                    GroupComparer = new GrandTotalComparer
                    {
                        AggregateIndex = 3
                    },
                    PropertyName = "MSISDN",
                    ShowGroupsWithNoData = false,
                    SortOrder = Telerik.Pivot.Core.SortOrder.Descending
                });
            radPivotGrid1.RowGroupDescriptions.Add(new PropertyGroupDescription
            {
                
                CustomName = "Servicekode",
                GroupComparer = new GrandTotalComparer
                {
                    AggregateIndex = 3
                },
                GroupFilter = null,
                PropertyName = "Servicecode",
                ShowGroupsWithNoData = false,
                SortOrder = Telerik.Pivot.Core.SortOrder.Descending
            });
            radPivotGrid1.RowHeadersLayout = PivotLayout.Outline;
            radPivotGrid1.RowsSubTotalsPosition = TotalsPos.None;
            radPivotGrid1.Size = new System.Drawing.Size(1216, 594);
            radPivotGrid1.TabIndex = 0;
            radPivotGrid1.Text = "radPivotGrid1";
            var ctx = new RadItem();
            ctx.Text = "test";
            radPivotGrid1.PivotGridElement.ContextMenu.Items.Add(ctx);
            radPivotGrid1.CellFormatting += new PivotCellEventHandler(this.radPivotGrid1_CellFormatting);
            radPivotGrid1.GroupElementCreating += new PivotGroupElementCreatingEventHandler(this.radPivotGrid1_GroupElementCreating);
            radPivotGrid1.CellCreating += new PivotCellCreatingEventHandler(this.radPivotGrid1_CellCreating);

            radPivotGrid1.UpdateCompleted += radPivotGrid1_UpdateCompleted;
            radPivotGrid1.DoubleClick += new EventHandler(this.radPivotGrid1_DoubleClick);

            panel4.Resize += new EventHandler(this.panel4_Resize);



        }

        private void radPivotGrid1_GroupElementCreating(object sender, PivotGroupElementCreatingEventArgs e)
        {
            e.GroupElement.MouseHover += GroupElement_MouseHover;
            e.GroupElement.Text = "";
            e.GroupElement.MouseLeave += GroupElement_MouseLeave;
        }

        private void GroupElement_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }

        private void GroupElement_MouseHover(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
        }


        private void radPivotGrid1_DoubleClick(object sender, EventArgs e)
        {
            string[] subscriptions = new string[] { "Abonnementer", "Hardware" };
            PivotGroupElement row = radPivotGrid1.FocusedElement as PivotGroupElement;
            if (row == null) return;

            string lastGroupName = GetRowGroups(row.Data.Group).Last();
            if (row != null && !subscriptions.Contains(lastGroupName))
            {
                ShowCDRMobile(row);
                return;
            }

            var x = radPivotGrid1.FocusedElement as PivotCellElement;
            if (x != null)
            {
                ShowCDRMobile(x.Row.Group as PivotGroupElement);
                return;
            }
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

        private void panel4_Resize(object sender, EventArgs e)
        {
            radPivotGrid1.Height = panel4.Height + 30; // make sure the grid is "restricted" to panel4 size
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            togglePeriod();
            radDateTimePicker1.Value = DateTime.Now.AddDays(-DateTime.Now.Day).AddDays(1); // first day of the month
            radDateTimePicker2.Value = DateTime.Now.AddDays(-DateTime.Now.Day).AddMonths(1);
            toolStripProgressBar1.Value = 0;

        }

        private void GetData(int CompanyId)
        {
            Cursor = Cursors.WaitCursor;
            radPivotGrid1.Enabled = false;
            var FromDate = radDateTimePicker1.Value;
            var ToDate = checkBox2.Checked ? radDateTimePicker2.Value : radDateTimePicker1.Value;
            toolStripLabel2.Text = "Waiting for SQL";
            toolStripProgressBar1.Style = ProgressBarStyle.Marquee;

            Task.Factory.StartNew(() => GetDateInternal(CompanyId, FromDate, ToDate)).ContinueWith(t =>
            {
                jalvoTra.Logger.Log.Debug(t.Exception, t.Exception.Message);
                toolStripLabel2.Text = t.Exception.GetBaseException().Message;
                toolStripProgressBar1.Style = ProgressBarStyle.Blocks;
                radPivotGrid1.Enabled = true;
                Cursor = Cursors.Default;
            }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void GetDateInternal(int CompanyId, DateTime FromDate, DateTime ToDate)
        {

            DateTime dtStart = DateTime.Now;
            string sql =
                @"SELECT CASE WHEN ISNULL(mi.InvoiceText,'') = '' THEN m.Name ELSE mi.InvoiceText END AS MobileName, [Period], [MSISDN], [Duration], [CostAmount], [Servicecode], [InvoiceAmount] AS InvoiceAmount, c.[Name] AS CompanyName, CostAmount as Charge, 
                                         CASE WHEN Abonnement IS NULL THEN 'Forbrug' ELSE 'Abonnementer' END AS Abonnement,
                                         InvoiceAmount - CostAmount AS Profit,
                                         0 AS ProfitPercentage, cdr.ServiceCodeID,
                                         IPNCost
                                         FROM [PBXdata].[dbo].[CDRInvoiceMobile] cdr (NOLOCK)
                                         JOIN Companies c (NOLOCK) ON c.ID = cdr.Company
                                         JOIN Mobile m (NOLOCK) ON cdr.MobileId = m.Id
                                         LEFT JOIN Mobile_Invoice mi (NOLOCK) ON mi.MobileId = m.Id
                                         WHERE [Period] BETWEEN @StartDate AND @EndDate
                                         AND c.ID = CASE WHEN @CompanyId = 0 THEN c.ID ELSE @CompanyId END
                                         AND c.WLOperatorID = @WLOperatorID";

            CDRdataSource = MDIMain.GetDataTable(sql, "@CompanyId", "@StartDate", "@EndDate", "@WLOperatorID", CompanyId,
                FromDate.ToString("MM.dd.yyyy"), ToDate.AddMonths(1).AddSeconds(-1).ToString("MM.dd.yyyy"), Helper.loginResult.System.WLOperatorId);
            

            Servicecodes = CDRdataSource.AsEnumerable().Where(x => x["Abonnement"].ToString() == "Forbrug" || x["Abonnement"].ToString() == "Abonnementer").Select(x => x["Servicecode"].ToString()).Distinct().ToList();
            Subscriptions = CDRdataSource.AsEnumerable().Where(x => x["Abonnement"].ToString() == "Abonnementer").Select(x => x["Servicecode"].ToString()).Distinct().ToList();
            Subscriptions.Add("Abonnementer");
            Subscriptions.Add("Hardware");
            MobileUsers = CDRdataSource.AsEnumerable().Select(x => x["MSISDN"].ToString()).Distinct().ToList();
            Companies = CDRdataSource.AsEnumerable().Select(x => x["CompanyName"].ToString()).Distinct().ToList();

            while (!IsHandleCreated)
            {
                Thread.Sleep(100);
            }

            Invoke(new Action(() =>
            {
                // must set here.. otherwise it crashes
                radPivotGrid1.DataSource = CDRdataSource;
                var duration = DateTime.Now - dtStart;
                toolStripLabel2.Text = "Idle after " + duration.Seconds.ToString() + " sec.";
                toolStripProgressBar1.Style = ProgressBarStyle.Blocks;
            }));

        }

        public override bool HasChanges { get => false;
            set => base.HasChanges = value;
        }

        public override void OnRefresh(ipoRefreshReason reason)
        {
            radButton1_Click(null, null);
        }

        private void radButton1_Click(object sender, EventArgs e)
        {
            var CompanyId = companiesCheckBox.Checked ? 0 : ActiveCompany;
            GetData(CompanyId);
        }

        private void radDateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            radDateTimePicker1.Value = radDateTimePicker1.Value.AddDays(-radDateTimePicker1.Value.Day + 1).AddTicks(-radDateTimePicker1.Value.TimeOfDay.Ticks);
            radButton1.Enabled = radDateTimePicker1.Value <= radDateTimePicker2.Value;
            radDateTimePicker2.MinDate = radDateTimePicker1.Value;
        }

        private void radDateTimePicker2_ValueChanged(object sender, EventArgs e)
        {

            radDateTimePicker2.Value = radDateTimePicker2.Value.AddDays(-radDateTimePicker2.Value.Day + 1).AddTicks(-radDateTimePicker2.Value.TimeOfDay.Ticks);
            if (radDateTimePicker2.Value >= radDateTimePicker1.Value)
            {
                radButton1.Enabled = true;
            }

        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            radButton1.Enabled = true;
        }

        private void radPivotGrid1_Click(object sender, EventArgs e)
        {

        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            radButton1.Enabled = true;
        }

        private void radButton2_Click(object sender, EventArgs e)
        {
        }

        private void radPivotGrid1_UpdateCompleted(object sender, EventArgs e)
        {
            radPivotGrid1.PivotGridElement.BestFitHelper.BestFitColumns();
            radPivotGrid1.Enabled = true;
            Cursor = Cursors.Default;
        }

        private void radPivotGrid1_CellCreating(object sender, PivotCellCreatingEventArgs e)
        {
            e.CellElement.TextAlignment = ContentAlignment.MiddleRight;
        }
        private List<string> GetRowGroups(IGroup node)
        {
            if (node == null) return null;
            var list = new List<string>();
            list.Add(node.Name.ToString());

            if (node.Parent != null)
            {
                list.AddRange(GetRowGroups(node.Parent));
            }

            return list;
        }
        private void radPivotGrid1_CellFormatting(object sender, PivotCellEventArgs e)
        {
            if (e.CellElement.RowElement == null) return;

            if (!string.IsNullOrWhiteSpace(e.CellElement.Text))
            {
                var columnName = e.CellElement.Column.Group.Name.ToString();
                if (columnName.Contains("Forbrug"))
                {
                    e.CellElement.Column.PreferredSize = 75;
                    var nodes1 = e.CellElement.RowElement;
                    var groups = GetRowGroups(nodes1.Data.Group);
                    var servicecode = Common.GetConverter().FindServiceCode(groups.ToArray());
                    var service = Common.GetConverter().CheckServiceCode(servicecode);
                    if (service == DurationConverter.ServiceCode.Service.Uknown) service = DurationConverter.ServiceCode.Service.Data;
                    if (servicecode == "" && groups.Contains("Abonnementer")) service = DurationConverter.ServiceCode.Service.Subscription;

                    e.CellElement.Text = Common.GetConverter().ConvertValue(e.CellElement.Text, service);
                }

                if (columnName.Contains("Abonnementer"))
                {
                    e.CellElement.Text = Common.GetConverter().ConvertValue(e.CellElement.Text, DurationConverter.ServiceCode.Service.Subscription);
                }

                if (columnName == "DB%")
                {
                    var DB = e.CellElement.RowElement.Children[0].Children.Where(x =>
                        (x as PivotCellElement).Column.Name == "DB").
                        Select(x => Convert.ToDecimal((x as PivotCellElement).Value)).FirstOrDefault();
                    var salesPrice = e.CellElement.RowElement.Children[0].Children.Where(x =>
                            (x as PivotCellElement).Column.Name == "Salgspris").
                        Select(x => Convert.ToDecimal((x as PivotCellElement).Value)).FirstOrDefault();
                    var db = salesPrice != 0 ? ((DB / salesPrice) *100) : 0;
                    e.CellElement.Text = db.ToString("N2");
                }
            }
        }

        private RowGroupType DetermineRowGroup(string name)
        {
            if (name == "Abonnementer") return RowGroupType.Uknown;
            if (Servicecodes.Contains(name)) return RowGroupType.Servicecode;
            if (Subscriptions.Contains(name)) return RowGroupType.Servicecode;
            if (Companies.Contains(name)) return RowGroupType.Company;
            if (MobileUsers.Contains(name)) return RowGroupType.MSISDN;
            if (Subscriptions.Contains(name)) return RowGroupType.Servicecode;
            return RowGroupType.Uknown;
        }

        private string GenerateWhereStatement(PivotGroupNode row)
        {
            var str = "";

            if (row.Group == null) return str;
            var rowGroup = DetermineRowGroup(row.Group.Name.ToString());
            switch (rowGroup)
            {
                case RowGroupType.MSISDN:
                    str += "\r\nAND [MSISDN] = '" + row.Group.Name.ToString().Split('-').FirstOrDefault().TrimEnd().Replace("'", "''") + "'";
                    break;
                case RowGroupType.Servicecode:
                    str += "\r\nAND [Servicecode] = '" + row.Group.Name.ToString().TrimEnd().Replace("'", "''") + "'";
                    break;
                case RowGroupType.Company:
                    str += "\r\nAND Companies.[Name] = '" + row.Group.Name.ToString().TrimEnd().Replace("'", "''") + "'";
                    break;
            }

            if (row.Parent == null) return str;
            str += GenerateWhereStatement(row.Parent);

            return str;
        }

        private void ShowCDRMobile(PivotGroupElement row)
        {

            var str = GenerateWhereStatement(row.Data);
            if (!companiesCheckBox.Checked && !str.Contains("Companies.[Name]"))
            {
                str += "\r\nAND Company = " + ActiveCompany.ToString();
            }

            try
            {
                frmRatedMobile ns = new frmRatedMobile();
                ns.Owner = ParentForm;

                var lastGroupName = GetRowGroups(row.Data.Group).Last();

                if (checkBox2.Checked)
                {
                    ns.Getdata(radDateTimePicker1.Value, radDateTimePicker2.Value.AddMonths(1).AddSeconds(-1), str, lastGroupName);
                }
                else
                {
                    ns.Getdata(radDateTimePicker1.Value, radDateTimePicker1.Value.AddMonths(1).AddSeconds(-1), str, lastGroupName);
                }

                ns.Program = RadProgram.program;
                ns.Program.MenuName = Translations.Translation.GetTranslation("Subscription details") + ": " + row.Data.Name;

                RadMain.Instance.OpenForm(RadProgram.program, ns);
            }
            catch (Exception ex)
            {
                jalvoTra.Logger.Log.Debug(ex, ex.Message);
            }
        }

        List<string> Servicecodes = new List<string>();
        List<string> Subscriptions = new List<string>();
        List<string> Companies = new List<string>();
        List<string> MobileUsers = new List<string>();

        private enum RowGroupType
        {
            Uknown = 0,
            MSISDN = 1,
            Servicecode = 2,
            Company = 3
        }
        enum Service
        {
            Uknown = 0,
            Data = 1,
            Phone = 2,
            Sms = 3,
            Subscription = 4,
            DuplexAsync = 5
        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            togglePeriod();
        }

        private void togglePeriod()
        {
            FormLayoutPanel.RowStyles[0].Height = checkBox2.Checked ? 110 : 70;
            toPeriodPanel.Visible = checkBox2.Checked;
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
            radPivotGrid1 = new RadPivotGrid();
            radButton1 = new RadButton();
            FormLayoutPanel = new TableLayoutPanel();
            panel1 = new Panel();
            ControlsTableLayoutPanel = new TableLayoutPanel();
            panel2 = new Panel();
            toPeriodPanel = new Panel();
            radDateTimePicker2 = new RadDateTimePicker();
            label2 = new Label();
            radDateTimePicker1 = new RadDateTimePicker();
            checkBox2 = new CheckBox();
            label1 = new Label();
            panel3 = new Panel();
            companiesCheckBox = new CheckBox();
            toolStrip1 = new ToolStrip();
            toolStripLabel1 = new ToolStripLabel();
            toolStripLabel2 = new ToolStripLabel();
            toolStripProgressBar1 = new ToolStripProgressBar();
            panel4 = new Panel();
            companiesBindingSource = new BindingSource(components);
            ((System.ComponentModel.ISupportInitialize)radStatusStrip1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radPivotGrid1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radButton1).BeginInit();
            FormLayoutPanel.SuspendLayout();
            panel1.SuspendLayout();
            ControlsTableLayoutPanel.SuspendLayout();
            panel2.SuspendLayout();
            toPeriodPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)radDateTimePicker2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radDateTimePicker1).BeginInit();
            panel3.SuspendLayout();
            toolStrip1.SuspendLayout();
            panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)companiesBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // radPivotGrid1
            // 
            radPivotGrid1.AggregatesLevel = 1;
            radPivotGrid1.AggregatesPosition = PivotAxis.Columns;
            radPivotGrid1.AutoExpandRowHeaders = false;
            radPivotGrid1.BackColor = SystemColors.ControlLightLight;
            radPivotGrid1.ColumnGrandTotalsPosition = TotalsPos.None;
            radPivotGrid1.ColumnsSubTotalsPosition = TotalsPos.None;
            radPivotGrid1.Dock = DockStyle.Fill;
            radPivotGrid1.Location = new System.Drawing.Point(0, 0);
            radPivotGrid1.Name = "radPivotGrid1";
            radPivotGrid1.RootElement.ControlBounds = new Rectangle(0, -8, 500, 500);
            radPivotGrid1.RowHeadersLayout = PivotLayout.Outline;
            radPivotGrid1.RowsSubTotalsPosition = TotalsPos.None;
            radPivotGrid1.Size = new System.Drawing.Size(1222, 547);
            radPivotGrid1.TabIndex = 0;
            // 
            // radButton1
            // 
            radButton1.BackColor = SystemColors.ControlLightLight;
            radButton1.Location = new System.Drawing.Point(6, 37);
            radButton1.Name = "radButton1";
            radButton1.RootElement.ControlBounds = new Rectangle(6, 37, 110, 24);
            radButton1.Size = new System.Drawing.Size(120, 24);
            radButton1.TabIndex = 1;
            radButton1.Text = "Genindlæs";
            radButton1.Click += new EventHandler(radButton1_Click);
            // 
            // FormLayoutPanel
            // 
            FormLayoutPanel.BackColor = SystemColors.ActiveCaption;
            FormLayoutPanel.ColumnCount = 1;
            FormLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            FormLayoutPanel.Controls.Add(panel1, 0, 0);
            FormLayoutPanel.Controls.Add(toolStrip1, 0, 2);
            FormLayoutPanel.Controls.Add(panel4, 0, 1);
            FormLayoutPanel.Dock = DockStyle.Fill;
            FormLayoutPanel.Location = new System.Drawing.Point(0, 0);
            FormLayoutPanel.Margin = new Padding(0);
            FormLayoutPanel.Name = "FormLayoutPanel";
            FormLayoutPanel.RowCount = 3;
            FormLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 131F));
            FormLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            FormLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            FormLayoutPanel.Size = new System.Drawing.Size(1222, 698);
            FormLayoutPanel.TabIndex = 1;
            // 
            // panel1
            // 
            panel1.Controls.Add(ControlsTableLayoutPanel);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Margin = new Padding(0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(1222, 131);
            panel1.TabIndex = 1;
            // 
            // ControlsTableLayoutPanel
            // 
            ControlsTableLayoutPanel.ColumnCount = 2;
            ControlsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180F));
            ControlsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            ControlsTableLayoutPanel.Controls.Add(panel2, 0, 0);
            ControlsTableLayoutPanel.Controls.Add(panel3, 1, 0);
            ControlsTableLayoutPanel.Dock = DockStyle.Fill;
            ControlsTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            ControlsTableLayoutPanel.Margin = new Padding(0);
            ControlsTableLayoutPanel.Name = "ControlsTableLayoutPanel";
            ControlsTableLayoutPanel.RowCount = 1;
            ControlsTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            ControlsTableLayoutPanel.Size = new System.Drawing.Size(1222, 131);
            ControlsTableLayoutPanel.TabIndex = 6;
            // 
            // panel2
            // 
            panel2.BackColor = SystemColors.Control;
            panel2.Controls.Add(toPeriodPanel);
            panel2.Controls.Add(radDateTimePicker1);
            panel2.Controls.Add(checkBox2);
            panel2.Controls.Add(label1);
            panel2.Dock = DockStyle.Fill;
            panel2.Location = new System.Drawing.Point(0, 0);
            panel2.Margin = new Padding(0);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(180, 131);
            panel2.TabIndex = 0;
            // 
            // toPeriodPanel
            // 
            toPeriodPanel.Controls.Add(radDateTimePicker2);
            toPeriodPanel.Controls.Add(label2);
            toPeriodPanel.Location = new System.Drawing.Point(1, 67);
            toPeriodPanel.Name = "toPeriodPanel";
            toPeriodPanel.Size = new System.Drawing.Size(174, 52);
            toPeriodPanel.TabIndex = 7;
            // 
            // radDateTimePicker2
            // 
            radDateTimePicker2.BackColor = SystemColors.ControlLightLight;
            radDateTimePicker2.Cursor = Cursors.Default;
            radDateTimePicker2.CustomFormat = "MMMM-yyyy";
            radDateTimePicker2.Format = DateTimePickerFormat.Custom;
            radDateTimePicker2.Location = new System.Drawing.Point(6, 21);
            radDateTimePicker2.MinDate = new DateTime(1900, 1, 1, 0, 0, 0, 0);
            radDateTimePicker2.Name = "radDateTimePicker2";
            radDateTimePicker2.RootElement.ControlBounds = new Rectangle(6, 21, 164, 20);
            radDateTimePicker2.RootElement.StretchVertically = true;
            radDateTimePicker2.Size = new System.Drawing.Size(164, 20);
            radDateTimePicker2.TabIndex = 0;
            radDateTimePicker2.TabStop = false;
            radDateTimePicker2.Text = "oktober-2013";
            radDateTimePicker2.Value = new DateTime(2013, 10, 1, 19, 14, 23, 779);
            radDateTimePicker2.ValueChanged += new EventHandler(radDateTimePicker2_ValueChanged);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(6, 5);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(56, 13);
            label2.TabIndex = 3;
            label2.Text = "To period";
            // 
            // radDateTimePicker1
            // 
            radDateTimePicker1.BackColor = SystemColors.ControlLightLight;
            radDateTimePicker1.CustomFormat = "MMMM-yyyy";
            radDateTimePicker1.Format = DateTimePickerFormat.Custom;
            radDateTimePicker1.Location = new System.Drawing.Point(7, 41);
            radDateTimePicker1.MinDate = new DateTime(1900, 1, 1, 0, 0, 0, 0);
            radDateTimePicker1.Name = "radDateTimePicker1";
            radDateTimePicker1.RootElement.ControlBounds = new Rectangle(7, 41, 164, 20);
            radDateTimePicker1.RootElement.StretchVertically = true;
            radDateTimePicker1.Size = new System.Drawing.Size(164, 20);
            radDateTimePicker1.TabIndex = 0;
            radDateTimePicker1.TabStop = false;
            radDateTimePicker1.Text = "oktober-2013";
            radDateTimePicker1.Value = new DateTime(2013, 10, 1, 19, 11, 32, 65);
            radDateTimePicker1.ValueChanged += new EventHandler(radDateTimePicker1_ValueChanged);
            // 
            // checkBox2
            // 
            checkBox2.AutoSize = true;
            checkBox2.Location = new System.Drawing.Point(7, 4);
            checkBox2.Name = "checkBox2";
            checkBox2.Size = new System.Drawing.Size(104, 17);
            checkBox2.TabIndex = 1;
            checkBox2.Text = "From/To Period";
            checkBox2.UseVisualStyleBackColor = true;
            checkBox2.CheckedChanged += new EventHandler(checkBox2_CheckedChanged);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(7, 24);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(40, 13);
            label1.TabIndex = 2;
            label1.Text = "Period";
            // 
            // panel3
            // 
            panel3.BackColor = SystemColors.Control;
            panel3.Controls.Add(radButton1);
            panel3.Controls.Add(companiesCheckBox);
            panel3.Dock = DockStyle.Fill;
            panel3.Location = new System.Drawing.Point(180, 0);
            panel3.Margin = new Padding(0);
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(1042, 131);
            panel3.TabIndex = 1;
            // 
            // companiesCheckBox
            // 
            companiesCheckBox.AutoSize = true;
            companiesCheckBox.Location = new System.Drawing.Point(6, 4);
            companiesCheckBox.Name = "companiesCheckBox";
            companiesCheckBox.Size = new System.Drawing.Size(128, 17);
            companiesCheckBox.TabIndex = 1;
            companiesCheckBox.Text = "Show all companies";
            companiesCheckBox.UseVisualStyleBackColor = true;
            companiesCheckBox.CheckedChanged += new EventHandler(checkBox1_CheckedChanged);
            // 
            // toolStrip1
            // 
            toolStrip1.Items.AddRange(new ToolStripItem[] { toolStripLabel1, toolStripLabel2, toolStripProgressBar1 });
            toolStrip1.Location = new System.Drawing.Point(0, 678);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new System.Drawing.Size(1222, 20);
            toolStrip1.TabIndex = 2;
            toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            toolStripLabel1.Name = "toolStripLabel1";
            toolStripLabel1.Size = new System.Drawing.Size(42, 17);
            toolStripLabel1.Text = "Status:";
            // 
            // toolStripLabel2
            // 
            toolStripLabel2.Name = "toolStripLabel2";
            toolStripLabel2.Size = new System.Drawing.Size(26, 17);
            toolStripLabel2.Text = "Idle";
            // 
            // toolStripProgressBar1
            // 
            toolStripProgressBar1.Name = "toolStripProgressBar1";
            toolStripProgressBar1.Size = new System.Drawing.Size(100, 17);
            toolStripProgressBar1.Style = ProgressBarStyle.Marquee;
            toolStripProgressBar1.Value = 100;
            // 
            // panel4
            // 
            panel4.Controls.Add(radPivotGrid1);
            panel4.Dock = DockStyle.Fill;
            panel4.Location = new System.Drawing.Point(0, 131);
            panel4.Margin = new Padding(0);
            panel4.Name = "panel4";
            panel4.Size = new System.Drawing.Size(1222, 547);
            panel4.TabIndex = 3;
            // 
            // frmPivotTableV2
            // 
            AcceptButton = radButton1;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1222, 698);
            Controls.Add(FormLayoutPanel);
            Name = "frmPivotTableV2";
            RootElement.ApplyShapeToControl = true;
            Text = "ERP - Pivot-Test";
            Load += new EventHandler(Form1_Load);
            Controls.SetChildIndex(radStatusStrip1, 0);
            Controls.SetChildIndex(FormLayoutPanel, 0);
            ((System.ComponentModel.ISupportInitialize)radStatusStrip1).EndInit();
            ((System.ComponentModel.ISupportInitialize)radPivotGrid1).EndInit();
            ((System.ComponentModel.ISupportInitialize)radButton1).EndInit();
            FormLayoutPanel.ResumeLayout(false);
            FormLayoutPanel.PerformLayout();
            panel1.ResumeLayout(false);
            ControlsTableLayoutPanel.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            toPeriodPanel.ResumeLayout(false);
            toPeriodPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)radDateTimePicker2).EndInit();
            ((System.ComponentModel.ISupportInitialize)radDateTimePicker1).EndInit();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)companiesBindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
