namespace jalvano
{
	partial class frmOCHInvoicing
	{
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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            Telerik.WinControls.UI.RadListDataItem radListDataItem1 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem2 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem3 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem4 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOCHInvoicing));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.datePickerFrom = new System.Windows.Forms.DateTimePicker();
            this.datePickerTo = new System.Windows.Forms.DateTimePicker();
            this.buttonExportCSV = new System.Windows.Forms.Button();
            this.labelWLO = new System.Windows.Forms.Label();
            this.buttonFetchData = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.iRadDropDownList1 = new elbeLix.iRadDropDownList();
            this.dropDownWLOperator = new elbeLix.iRadDropDownList();
            this.ownPrice = new System.Windows.Forms.TextBox();
            this.importedPrice = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.totalPrice = new System.Windows.Forms.TextBox();
            this.dataGridViewLeasedLines = new Telerik.WinControls.UI.RadGridView();
            this.dataLoadingPicture = new System.Windows.Forms.PictureBox();
            this.localhostCheckbox = new System.Windows.Forms.CheckBox();
            this.upDownPrecision = new System.Windows.Forms.NumericUpDown();
            this.precisionLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iRadDropDownList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownWLOperator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLeasedLines)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLeasedLines.MasterTemplate)).BeginInit();
            this.dataGridViewLeasedLines.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataLoadingPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPrecision)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Date From";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(215, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Date To";
            // 
            // datePickerFrom
            // 
            this.datePickerFrom.Location = new System.Drawing.Point(12, 29);
            this.datePickerFrom.Name = "datePickerFrom";
            this.datePickerFrom.Size = new System.Drawing.Size(200, 20);
            this.datePickerFrom.TabIndex = 3;
            // 
            // datePickerTo
            // 
            this.datePickerTo.Location = new System.Drawing.Point(218, 29);
            this.datePickerTo.Name = "datePickerTo";
            this.datePickerTo.Size = new System.Drawing.Size(200, 20);
            this.datePickerTo.TabIndex = 4;
            // 
            // buttonExportCSV
            // 
            this.buttonExportCSV.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExportCSV.Location = new System.Drawing.Point(1242, 28);
            this.buttonExportCSV.Name = "buttonExportCSV";
            this.buttonExportCSV.Size = new System.Drawing.Size(114, 20);
            this.buttonExportCSV.TabIndex = 5;
            this.buttonExportCSV.Text = "Export to CSV";
            this.buttonExportCSV.UseVisualStyleBackColor = true;
            this.buttonExportCSV.Click += new System.EventHandler(this.buttonExportCSV_Click);
            // 
            // labelWLO
            // 
            this.labelWLO.AutoSize = true;
            this.labelWLO.Location = new System.Drawing.Point(531, 9);
            this.labelWLO.Name = "labelWLO";
            this.labelWLO.Size = new System.Drawing.Size(63, 13);
            this.labelWLO.TabIndex = 7;
            this.labelWLO.Text = "Whitelabel";
            // 
            // buttonFetchData
            // 
            this.buttonFetchData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonFetchData.Location = new System.Drawing.Point(1161, 28);
            this.buttonFetchData.Name = "buttonFetchData";
            this.buttonFetchData.Size = new System.Drawing.Size(75, 21);
            this.buttonFetchData.TabIndex = 8;
            this.buttonFetchData.Text = "Fetch Data";
            this.buttonFetchData.UseVisualStyleBackColor = true;
            this.buttonFetchData.Click += new System.EventHandler(this.buttonFetchData_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(421, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(46, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Quarter";
            // 
            // iRadDropDownList1
            // 
            radListDataItem1.Text = "1. Quarter";
            radListDataItem2.Text = "2. Quarter";
            radListDataItem3.Text = "3. Quarter";
            radListDataItem4.Text = "4. Quarter";
            this.iRadDropDownList1.Items.Add(radListDataItem1);
            this.iRadDropDownList1.Items.Add(radListDataItem2);
            this.iRadDropDownList1.Items.Add(radListDataItem3);
            this.iRadDropDownList1.Items.Add(radListDataItem4);
            this.iRadDropDownList1.Location = new System.Drawing.Point(424, 29);
            this.iRadDropDownList1.Name = "iRadDropDownList1";
            this.iRadDropDownList1.Size = new System.Drawing.Size(104, 20);
            this.iRadDropDownList1.TabIndex = 14;
            this.iRadDropDownList1.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.iRadDropDownList1_SelectedIndexChanged);
            // 
            // dropDownWLOperator
            // 
            this.dropDownWLOperator.Location = new System.Drawing.Point(534, 29);
            this.dropDownWLOperator.Name = "dropDownWLOperator";
            this.dropDownWLOperator.Size = new System.Drawing.Size(125, 20);
            this.dropDownWLOperator.TabIndex = 15;
            this.dropDownWLOperator.Text = "Whitelabel";
            this.dropDownWLOperator.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.dropDownWLOperator_SelectedIndexChanged);
            // 
            // ownPrice
            // 
            this.ownPrice.Location = new System.Drawing.Point(737, 29);
            this.ownPrice.Name = "ownPrice";
            this.ownPrice.ReadOnly = true;
            this.ownPrice.Size = new System.Drawing.Size(77, 20);
            this.ownPrice.TabIndex = 16;
            this.ownPrice.Text = "0";
            // 
            // importedPrice
            // 
            this.importedPrice.Location = new System.Drawing.Point(820, 29);
            this.importedPrice.Name = "importedPrice";
            this.importedPrice.ReadOnly = true;
            this.importedPrice.Size = new System.Drawing.Size(78, 20);
            this.importedPrice.TabIndex = 17;
            this.importedPrice.Text = "0";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(734, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 13);
            this.label3.TabIndex = 18;
            this.label3.Text = "Own Series";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(817, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(54, 13);
            this.label5.TabIndex = 19;
            this.label5.Text = "Imported";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(901, 9);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(31, 13);
            this.label6.TabIndex = 21;
            this.label6.Text = "Total";
            // 
            // totalPrice
            // 
            this.totalPrice.Location = new System.Drawing.Point(904, 29);
            this.totalPrice.Name = "totalPrice";
            this.totalPrice.ReadOnly = true;
            this.totalPrice.Size = new System.Drawing.Size(77, 20);
            this.totalPrice.TabIndex = 20;
            this.totalPrice.Text = "0";
            // 
            // dataGridViewLeasedLines
            // 
            this.dataGridViewLeasedLines.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewLeasedLines.Controls.Add(this.dataLoadingPicture);
            this.dataGridViewLeasedLines.Location = new System.Drawing.Point(12, 55);
            // 
            // dataGridViewLeasedLines
            // 
            this.dataGridViewLeasedLines.MasterTemplate.AllowAddNewRow = false;
            this.dataGridViewLeasedLines.MasterTemplate.AllowDeleteRow = false;
            this.dataGridViewLeasedLines.MasterTemplate.EnableGrouping = false;
            this.dataGridViewLeasedLines.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.dataGridViewLeasedLines.Name = "dataGridViewLeasedLines";
            this.dataGridViewLeasedLines.ReadOnly = true;
            this.dataGridViewLeasedLines.ShowGroupPanel = false;
            this.dataGridViewLeasedLines.Size = new System.Drawing.Size(1344, 494);
            this.dataGridViewLeasedLines.TabIndex = 179;
            this.dataGridViewLeasedLines.Text = "radGridView1";
            // 
            // dataLoadingPicture
            // 
            this.dataLoadingPicture.BackColor = System.Drawing.Color.Transparent;
            this.dataLoadingPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataLoadingPicture.Image = global::jalvano.Properties.Resources.ezgif_com_crop;
            this.dataLoadingPicture.InitialImage = ((System.Drawing.Image)(resources.GetObject("dataLoadingPicture.InitialImage")));
            this.dataLoadingPicture.Location = new System.Drawing.Point(0, 0);
            this.dataLoadingPicture.Name = "dataLoadingPicture";
            this.dataLoadingPicture.Size = new System.Drawing.Size(1344, 494);
            this.dataLoadingPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.dataLoadingPicture.TabIndex = 2;
            this.dataLoadingPicture.TabStop = false;
            this.dataLoadingPicture.Visible = false;
            // 
            // localhostCheckbox
            // 
            this.localhostCheckbox.AutoSize = true;
            this.localhostCheckbox.Location = new System.Drawing.Point(987, 30);
            this.localhostCheckbox.Name = "localhostCheckbox";
            this.localhostCheckbox.Size = new System.Drawing.Size(75, 17);
            this.localhostCheckbox.TabIndex = 180;
            this.localhostCheckbox.Text = "Localhost";
            this.localhostCheckbox.UseVisualStyleBackColor = true;
            this.localhostCheckbox.Visible = false;
            // 
            // upDownPrecision
            // 
            this.upDownPrecision.Location = new System.Drawing.Point(665, 29);
            this.upDownPrecision.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.upDownPrecision.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.upDownPrecision.Name = "upDownPrecision";
            this.upDownPrecision.Size = new System.Drawing.Size(66, 20);
            this.upDownPrecision.TabIndex = 181;
            this.upDownPrecision.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.upDownPrecision.Visible = false;
            // 
            // precisionLabel
            // 
            this.precisionLabel.AutoSize = true;
            this.precisionLabel.Location = new System.Drawing.Point(662, 9);
            this.precisionLabel.Name = "precisionLabel";
            this.precisionLabel.Size = new System.Drawing.Size(53, 13);
            this.precisionLabel.TabIndex = 182;
            this.precisionLabel.Text = "Precision";
            this.precisionLabel.Visible = false;
            // 
            // frmOCHInvoicing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1368, 561);
            this.Controls.Add(this.precisionLabel);
            this.Controls.Add(this.upDownPrecision);
            this.Controls.Add(this.localhostCheckbox);
            this.Controls.Add(this.dataGridViewLeasedLines);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.totalPrice);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.importedPrice);
            this.Controls.Add(this.ownPrice);
            this.Controls.Add(this.dropDownWLOperator);
            this.Controls.Add(this.iRadDropDownList1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.buttonFetchData);
            this.Controls.Add(this.labelWLO);
            this.Controls.Add(this.buttonExportCSV);
            this.Controls.Add(this.datePickerTo);
            this.Controls.Add(this.datePickerFrom);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmOCHInvoicing";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "OCH Invoicing";
            this.Load += new System.EventHandler(this.frmOCHInvoicing_Load);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.datePickerFrom, 0);
            this.Controls.SetChildIndex(this.datePickerTo, 0);
            this.Controls.SetChildIndex(this.buttonExportCSV, 0);
            this.Controls.SetChildIndex(this.labelWLO, 0);
            this.Controls.SetChildIndex(this.buttonFetchData, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.iRadDropDownList1, 0);
            this.Controls.SetChildIndex(this.dropDownWLOperator, 0);
            this.Controls.SetChildIndex(this.ownPrice, 0);
            this.Controls.SetChildIndex(this.importedPrice, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.totalPrice, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.dataGridViewLeasedLines, 0);
            this.Controls.SetChildIndex(this.localhostCheckbox, 0);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.upDownPrecision, 0);
            this.Controls.SetChildIndex(this.precisionLabel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iRadDropDownList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownWLOperator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLeasedLines.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLeasedLines)).EndInit();
            this.dataGridViewLeasedLines.ResumeLayout(false);
            this.dataGridViewLeasedLines.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataLoadingPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPrecision)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DateTimePicker datePickerFrom;
		private System.Windows.Forms.DateTimePicker datePickerTo;
		private System.Windows.Forms.Button buttonExportCSV;
		private System.Windows.Forms.Label labelWLO;
		private System.Windows.Forms.Button buttonFetchData;
		private System.Windows.Forms.Label label4;
		private elbeLix.iRadDropDownList iRadDropDownList1;
		private elbeLix.iRadDropDownList dropDownWLOperator;
		private System.Windows.Forms.TextBox ownPrice;
		private System.Windows.Forms.TextBox importedPrice;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox totalPrice;
		private Telerik.WinControls.UI.RadGridView dataGridViewLeasedLines;
		private System.Windows.Forms.PictureBox dataLoadingPicture;
		private System.Windows.Forms.CheckBox localhostCheckbox;
        private System.Windows.Forms.NumericUpDown upDownPrecision;
        private System.Windows.Forms.Label precisionLabel;

        #endregion
    }
}
