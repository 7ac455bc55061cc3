namespace jalvano
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Telerik.WinControls;
    using Telerik.WinControls.UI;

    partial class BarChartViewer
    {
        /// <summary>
        /// The components.
        /// </summary>
        private IContainer components = null;

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.CartesianArea cartesianArea1 = new Telerik.WinControls.UI.CartesianArea();
            this.radTitleBar1 = new Telerik.WinControls.UI.RadTitleBar();
            this.roundRectShapeTitle = new Telerik.WinControls.RoundRectShape(this.components);
            this.roundRectShapeForm = new Telerik.WinControls.RoundRectShape(this.components);
            this.radChartView1 = new Telerik.WinControls.UI.RadChartView();
            this.chkShowLastYear = new Telerik.WinControls.UI.RadCheckBox();
            this.chkShowBudget = new Telerik.WinControls.UI.RadCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.radTitleBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radChartView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowLastYear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowBudget)).BeginInit();
            this.SuspendLayout();
            // radTitleBar1
            this.radTitleBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.radTitleBar1.Location = new System.Drawing.Point(1, 1);
            this.radTitleBar1.Name = "radTitleBar1";
            this.radTitleBar1.RootElement.ApplyShapeToControl = true;
            this.radTitleBar1.RootElement.Shape = this.roundRectShapeTitle;
            this.radTitleBar1.Size = new System.Drawing.Size(1089, 23);
            this.radTitleBar1.TabIndex = 0;
            this.radTitleBar1.TabStop = false;
            this.radTitleBar1.Text = "BarChartViewer";
            // roundRectShapeTitle
            this.roundRectShapeTitle.BottomLeftRounded = false;
            this.roundRectShapeTitle.BottomRightRounded = false;
            // radChartView1
            this.radChartView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.radChartView1.AreaDesign = cartesianArea1;
            this.radChartView1.Location = new System.Drawing.Point(3, 26);
            this.radChartView1.Name = "radChartView1";
            this.radChartView1.ShowGrid = false;
            this.radChartView1.Size = new System.Drawing.Size(1087, 503);
            this.radChartView1.TabIndex = 1;
            this.radChartView1.Text = "radChartView1";
            this.radChartView1.ThemeName = "ControlDefault";
            // chkShowLastYear
            this.chkShowLastYear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkShowLastYear.AutoSize = true;
            this.chkShowLastYear.Location = new System.Drawing.Point(12, 544);
            this.chkShowLastYear.Name = "chkShowLastYear";
            this.chkShowLastYear.Size = new System.Drawing.Size(95, 18);
            this.chkShowLastYear.TabIndex = 2;
            this.chkShowLastYear.Text = "Show Last Year";
            this.chkShowLastYear.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            this.chkShowLastYear.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.chkShowLastYear_ToggleStateChanged);
            // chkShowBudget
            this.chkShowBudget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkShowBudget.AutoSize = true;
            this.chkShowBudget.Location = new System.Drawing.Point(151, 544);
            this.chkShowBudget.Name = "chkShowBudget";
            this.chkShowBudget.Size = new System.Drawing.Size(87, 18);
            this.chkShowBudget.TabIndex = 3;
            this.chkShowBudget.Text = "Show Budget";
            this.chkShowBudget.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            this.chkShowBudget.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.chkShowBudget_ToggleStateChanged);
            // BarChartViewer
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(152)))), ((int)(((byte)(152)))));
            this.ClientSize = new System.Drawing.Size(1091, 575);
            this.Controls.Add(this.chkShowBudget);
            this.Controls.Add(this.chkShowLastYear);
            this.Controls.Add(this.radChartView1);
            this.Controls.Add(this.radTitleBar1);
            this.Name = "BarChartViewer";
            this.Shape = this.roundRectShapeForm;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "BarChartViewer";
            this.ThemeName = "Office2007Silver";
            ((System.ComponentModel.ISupportInitialize)(this.radTitleBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radChartView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowLastYear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowBudget)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Telerik.WinControls.UI.RadTitleBar radTitleBar1;
        private Telerik.WinControls.RoundRectShape roundRectShapeForm;
        private Telerik.WinControls.RoundRectShape roundRectShapeTitle;
        private Telerik.WinControls.UI.RadChartView radChartView1;
        private Telerik.WinControls.UI.RadCheckBox chkShowLastYear;
        private Telerik.WinControls.UI.RadCheckBox chkShowBudget;
    }
}
