using System.Windows.Forms;
namespace elbeLix
{
    partial class iPivotGrid : UserControl
    {
        private Telerik.WinControls.UI.RadPivotGrid radPivotTable;
        private Telerik.WinControls.UI.RadPivotFieldList radPivotFieldList1;
        private System.Windows.Forms.Splitter splitter1;

        private Telerik.WinControls.UI.RadGroupBox radGroupBox1;
        private Telerik.WinControls.UI.RadCheckBox checkBoxRowGrandTotals;
        private Telerik.WinControls.UI.RadCheckBox checkBoxColumnGrandTotals;
        private Telerik.WinControls.UI.RadCheckBox checkBoxColumnSubTotals;
        private Telerik.WinControls.UI.RadCheckBox checkBoxRowSubTotals;
        private Telerik.WinControls.UI.RadCheckBox checkBoxSelectionOnly;
        private Telerik.WinControls.UI.RadCheckBox checkBoxDelayUpdates;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox2;
        private Telerik.WinControls.UI.RadRadioButton radioColumns;
        private Telerik.WinControls.UI.RadRadioButton radioRows;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox3;
        private Telerik.WinControls.UI.RadRadioButton radioAreaSeries;
        private Telerik.WinControls.UI.RadRadioButton radioLineSeries;
        private Telerik.WinControls.UI.RadRadioButton radioBarSeries;
        private Telerik.WinControls.UI.RadChartView radChartView1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelRadChartOptions;
        private System.Windows.Forms.Panel panelRadChart;
        private System.Windows.Forms.Splitter splitter2;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {

            Telerik.WinControls.UI.CartesianArea cartesianArea1 = new Telerik.WinControls.UI.CartesianArea();
            this.radPivotTable = new Telerik.WinControls.UI.RadPivotGrid();
            this.radPivotFieldList1 = new Telerik.WinControls.UI.RadPivotFieldList();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.radGroupBox1 = new Telerik.WinControls.UI.RadGroupBox();
            this.checkBoxRowGrandTotals = new Telerik.WinControls.UI.RadCheckBox();
            this.checkBoxColumnGrandTotals = new Telerik.WinControls.UI.RadCheckBox();
            this.checkBoxColumnSubTotals = new Telerik.WinControls.UI.RadCheckBox();
            this.checkBoxRowSubTotals = new Telerik.WinControls.UI.RadCheckBox();
            this.checkBoxSelectionOnly = new Telerik.WinControls.UI.RadCheckBox();
            this.checkBoxDelayUpdates = new Telerik.WinControls.UI.RadCheckBox();
            this.radGroupBox3 = new Telerik.WinControls.UI.RadGroupBox();
            this.radioAreaSeries = new Telerik.WinControls.UI.RadRadioButton();
            this.radioLineSeries = new Telerik.WinControls.UI.RadRadioButton();
            this.radioBarSeries = new Telerik.WinControls.UI.RadRadioButton();
            this.radGroupBox2 = new Telerik.WinControls.UI.RadGroupBox();
            this.radioColumns = new Telerik.WinControls.UI.RadRadioButton();
            this.radioRows = new Telerik.WinControls.UI.RadRadioButton();
            this.radChartView1 = new Telerik.WinControls.UI.RadChartView();
            this.flowLayoutPanelRadChartOptions = new System.Windows.Forms.FlowLayoutPanel();
            this.panelRadChart = new System.Windows.Forms.Panel();
            this.splitter2 = new System.Windows.Forms.Splitter();

            ((System.ComponentModel.ISupportInitialize)(this.radPivotTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).BeginInit();
            this.radGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxRowGrandTotals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxColumnGrandTotals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxColumnSubTotals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxRowSubTotals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxSelectionOnly)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxDelayUpdates)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox3)).BeginInit();
            this.radGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioAreaSeries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioLineSeries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioBarSeries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox2)).BeginInit();
            this.radGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioRows)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radChartView1)).BeginInit();
            this.flowLayoutPanelRadChartOptions.SuspendLayout();
            this.panelRadChart.SuspendLayout();
            this.SuspendLayout();
            // 
            // radPivotTable
            // 
            this.radPivotTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radPivotTable.Location = new System.Drawing.Point(0, 313);
            this.radPivotTable.Name = "radPivotTable";
            this.radPivotTable.Size = new System.Drawing.Size(689, 295);
            this.radPivotTable.TabIndex = 0;
            this.radPivotTable.Text = "radPivotGrid1";
            // 
            // radPivotFieldList1
            // 
            this.radPivotFieldList1.Dock = System.Windows.Forms.DockStyle.Right;
            this.radPivotFieldList1.Location = new System.Drawing.Point(694, 0);
            this.radPivotFieldList1.MinimumSize = new System.Drawing.Size(225, 305);
            this.radPivotFieldList1.Name = "radPivotFieldList1";
            this.radPivotFieldList1.Size = new System.Drawing.Size(258, 608);
            this.radPivotFieldList1.TabIndex = 1;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(689, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(5, 608);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // radGroupBox1
            // 
            this.radGroupBox1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBox1.Controls.Add(this.checkBoxRowGrandTotals);
            this.radGroupBox1.Controls.Add(this.checkBoxColumnGrandTotals);
            this.radGroupBox1.Controls.Add(this.checkBoxColumnSubTotals);
            this.radGroupBox1.Controls.Add(this.checkBoxRowSubTotals);
            this.radGroupBox1.Controls.Add(this.checkBoxSelectionOnly);
            this.radGroupBox1.Controls.Add(this.checkBoxDelayUpdates);
            this.radGroupBox1.GroupBoxStyle = Telerik.WinControls.UI.RadGroupBoxStyle.Office;
            this.radGroupBox1.HeaderText = "Binding options";
            this.radGroupBox1.Location = new System.Drawing.Point(3, 3);
            this.radGroupBox1.Name = "radGroupBox1";
            this.radGroupBox1.Size = new System.Drawing.Size(168, 165);
            this.radGroupBox1.TabIndex = 5;
            this.radGroupBox1.Text = "Binding options";
            // 
            // checkBoxRowGrandTotals
            // 
            this.checkBoxRowGrandTotals.Location = new System.Drawing.Point(5, 141);
            this.checkBoxRowGrandTotals.Name = "checkBoxRowGrandTotals";
            this.checkBoxRowGrandTotals.Size = new System.Drawing.Size(142, 18);
            this.checkBoxRowGrandTotals.TabIndex = 3;
            this.checkBoxRowGrandTotals.Text = "Include row grand totals";
            // 
            // checkBoxColumnGrandTotals
            // 
            this.checkBoxColumnGrandTotals.Location = new System.Drawing.Point(5, 117);
            this.checkBoxColumnGrandTotals.Name = "checkBoxColumnGrandTotals";
            this.checkBoxColumnGrandTotals.Size = new System.Drawing.Size(160, 18);
            this.checkBoxColumnGrandTotals.TabIndex = 2;
            this.checkBoxColumnGrandTotals.Text = "Include column grand totals";
            // 
            // checkBoxColumnSubTotals
            // 
            this.checkBoxColumnSubTotals.Location = new System.Drawing.Point(5, 69);
            this.checkBoxColumnSubTotals.Name = "checkBoxColumnSubTotals";
            this.checkBoxColumnSubTotals.Size = new System.Drawing.Size(150, 18);
            this.checkBoxColumnSubTotals.TabIndex = 1;
            this.checkBoxColumnSubTotals.Text = "Include column sub-totals";
            // 
            // checkBoxRowSubTotals
            // 
            this.checkBoxRowSubTotals.Location = new System.Drawing.Point(5, 93);
            this.checkBoxRowSubTotals.Name = "checkBoxRowSubTotals";
            this.checkBoxRowSubTotals.Size = new System.Drawing.Size(132, 18);
            this.checkBoxRowSubTotals.TabIndex = 1;
            this.checkBoxRowSubTotals.Text = "Include row sub-totals";
            // 
            // checkBoxSelectionOnly
            // 
            this.checkBoxSelectionOnly.Location = new System.Drawing.Point(5, 45);
            this.checkBoxSelectionOnly.Name = "checkBoxSelectionOnly";
            this.checkBoxSelectionOnly.Size = new System.Drawing.Size(90, 18);
            this.checkBoxSelectionOnly.TabIndex = 1;
            this.checkBoxSelectionOnly.Text = "Selection only";
            // 
            // checkBoxDelayUpdates
            // 
            this.checkBoxDelayUpdates.Location = new System.Drawing.Point(5, 21);
            this.checkBoxDelayUpdates.Name = "checkBoxDelayUpdates";
            this.checkBoxDelayUpdates.Size = new System.Drawing.Size(86, 18);
            this.checkBoxDelayUpdates.TabIndex = 0;
            this.checkBoxDelayUpdates.Text = "Delay update";
            // 
            // radGroupBox3
            // 
            this.radGroupBox3.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBox3.Controls.Add(this.radioAreaSeries);
            this.radGroupBox3.Controls.Add(this.radioLineSeries);
            this.radGroupBox3.Controls.Add(this.radioBarSeries);
            this.radGroupBox3.GroupBoxStyle = Telerik.WinControls.UI.RadGroupBoxStyle.Office;
            this.radGroupBox3.HeaderText = "Generated series type";
            this.radGroupBox3.Location = new System.Drawing.Point(3, 261);
            this.radGroupBox3.Name = "radGroupBox3";
            this.radGroupBox3.Size = new System.Drawing.Size(168, 99);
            this.radGroupBox3.TabIndex = 6;
            this.radGroupBox3.Text = "Generated series type";
            // 
            // radioAreaSeries
            // 
            this.radioAreaSeries.Location = new System.Drawing.Point(5, 79);
            this.radioAreaSeries.Name = "radioAreaSeries";
            this.radioAreaSeries.Size = new System.Drawing.Size(43, 18);
            this.radioAreaSeries.TabIndex = 2;
            this.radioAreaSeries.Text = "Area";
            // 
            // radioLineSeries
            // 
            this.radioLineSeries.Location = new System.Drawing.Point(5, 55);
            this.radioLineSeries.Name = "radioLineSeries";
            this.radioLineSeries.Size = new System.Drawing.Size(41, 18);
            this.radioLineSeries.TabIndex = 1;
            this.radioLineSeries.Text = "Line";
            // 
            // radioBarSeries
            // 
            this.radioBarSeries.Location = new System.Drawing.Point(5, 31);
            this.radioBarSeries.Name = "radioBarSeries";
            this.radioBarSeries.Size = new System.Drawing.Size(36, 18);
            this.radioBarSeries.TabIndex = 0;
            this.radioBarSeries.Text = "Bar";
            // 
            // radGroupBox2
            // 
            this.radGroupBox2.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBox2.Controls.Add(this.radioColumns);
            this.radGroupBox2.Controls.Add(this.radioRows);
            this.radGroupBox2.GroupBoxStyle = Telerik.WinControls.UI.RadGroupBoxStyle.Office;
            this.radGroupBox2.HeaderText = "Generate series from";
            this.radGroupBox2.Location = new System.Drawing.Point(3, 174);
            this.radGroupBox2.Name = "radGroupBox2";
            this.radGroupBox2.Size = new System.Drawing.Size(168, 81);
            this.radGroupBox2.TabIndex = 4;
            this.radGroupBox2.Text = "Generate series from";
            // 
            // radioColumns
            // 
            this.radioColumns.Location = new System.Drawing.Point(5, 50);
            this.radioColumns.Name = "radioColumns";
            this.radioColumns.Size = new System.Drawing.Size(64, 18);
            this.radioColumns.TabIndex = 3;
            this.radioColumns.Text = "Columns";
            // 
            // radioRows
            // 
            this.radioRows.Location = new System.Drawing.Point(5, 26);
            this.radioRows.Name = "radioRows";
            this.radioRows.Size = new System.Drawing.Size(47, 18);
            this.radioRows.TabIndex = 2;
            this.radioRows.Text = "Rows";
            // 
            // radChartView1
            // 
            this.radChartView1.AreaDesign = cartesianArea1;
            this.radChartView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radChartView1.Location = new System.Drawing.Point(0, 0);
            this.radChartView1.Name = "radChartView1";
            this.radChartView1.ShowGrid = false;
            this.radChartView1.ShowLegend = true;
            this.radChartView1.ShowTitle = true;
            this.radChartView1.Size = new System.Drawing.Size(498, 310);
            this.radChartView1.TabIndex = 0;
            this.radChartView1.Text = "radChartView1";
            // 
            // flowLayoutPanelRadChartOptions
            // 
            this.flowLayoutPanelRadChartOptions.AutoScroll = true;
            this.flowLayoutPanelRadChartOptions.Controls.Add(this.radGroupBox1);
            this.flowLayoutPanelRadChartOptions.Controls.Add(this.radGroupBox2);
            this.flowLayoutPanelRadChartOptions.Controls.Add(this.radGroupBox3);
            this.flowLayoutPanelRadChartOptions.Dock = System.Windows.Forms.DockStyle.Right;
            this.flowLayoutPanelRadChartOptions.Location = new System.Drawing.Point(498, 0);
            this.flowLayoutPanelRadChartOptions.Name = "flowLayoutPanelRadChartOptions";
            this.flowLayoutPanelRadChartOptions.Size = new System.Drawing.Size(191, 310);
            this.flowLayoutPanelRadChartOptions.TabIndex = 7;
            // 
            // panelRadChart
            // 
            this.panelRadChart.Controls.Add(this.radChartView1);            
            this.panelRadChart.Controls.Add(this.flowLayoutPanelRadChartOptions);
            this.panelRadChart.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelRadChart.Location = new System.Drawing.Point(0, 0);
            this.panelRadChart.Name = "panelRadChart";
            this.panelRadChart.Size = new System.Drawing.Size(689, 310);
            this.panelRadChart.TabIndex = 9;

            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter2.Location = new System.Drawing.Point(0, 310);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(689, 3);
            this.splitter2.TabIndex = 10;
            this.splitter2.TabStop = false;
            // 
            // iPivotGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radPivotTable);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.panelRadChart);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.radPivotFieldList1);
            this.Name = "iPivotGrid";
            this.Size = new System.Drawing.Size(952, 608);

            ((System.ComponentModel.ISupportInitialize)(this.radPivotTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).EndInit();
            this.radGroupBox1.ResumeLayout(false);
            this.radGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxRowGrandTotals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxColumnGrandTotals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxColumnSubTotals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxRowSubTotals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxSelectionOnly)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxDelayUpdates)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox3)).EndInit();
            this.radGroupBox3.ResumeLayout(false);
            this.radGroupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioAreaSeries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioLineSeries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioBarSeries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox2)).EndInit();
            this.radGroupBox2.ResumeLayout(false);
            this.radGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioRows)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radChartView1)).EndInit();
            this.flowLayoutPanelRadChartOptions.ResumeLayout(false);
            this.panelRadChart.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
