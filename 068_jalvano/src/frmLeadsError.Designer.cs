namespace jalvano
{
    partial class frmLeadsError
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
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLeadsError));
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition2 = new Telerik.WinControls.UI.TableViewDefinition();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabMissingCVR = new System.Windows.Forms.TabPage();
            this.scLeadsAndOptions = new System.Windows.Forms.SplitContainer();
            this.dataGridViewLeads = new Telerik.WinControls.UI.RadGridView();
            this.dataLoadingPicture = new System.Windows.Forms.PictureBox();
            this.scSearchAndSuggestions = new System.Windows.Forms.SplitContainer();
            this.scSearchAndQuestions = new System.Windows.Forms.SplitContainer();
            this.gbSearch = new System.Windows.Forms.GroupBox();
            this.lblPostalCode = new System.Windows.Forms.Label();
            this.txtPostalCode = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.gbQuestions = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtChoosenCvr = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtPhone = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtCVRP = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtCVR = new System.Windows.Forms.TextBox();
            this.btnSearchLead = new System.Windows.Forms.Button();
            this.dataGridViewSearcResult = new Telerik.WinControls.UI.RadGridView();
            this.dataSearchPicture = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabMissingCVR.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scLeadsAndOptions)).BeginInit();
            this.scLeadsAndOptions.Panel1.SuspendLayout();
            this.scLeadsAndOptions.Panel2.SuspendLayout();
            this.scLeadsAndOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLeads)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLeads.MasterTemplate)).BeginInit();
            this.dataGridViewLeads.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataLoadingPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scSearchAndSuggestions)).BeginInit();
            this.scSearchAndSuggestions.Panel1.SuspendLayout();
            this.scSearchAndSuggestions.Panel2.SuspendLayout();
            this.scSearchAndSuggestions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scSearchAndQuestions)).BeginInit();
            this.scSearchAndQuestions.Panel1.SuspendLayout();
            this.scSearchAndQuestions.Panel2.SuspendLayout();
            this.scSearchAndQuestions.SuspendLayout();
            this.gbSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.gbQuestions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSearcResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSearcResult.MasterTemplate)).BeginInit();
            this.dataGridViewSearcResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataSearchPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabMissingCVR);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1105, 536);
            this.tabControl1.TabIndex = 14;
            // 
            // tabMissingCVR
            // 
            this.tabMissingCVR.Controls.Add(this.scLeadsAndOptions);
            this.tabMissingCVR.Location = new System.Drawing.Point(4, 22);
            this.tabMissingCVR.Name = "tabMissingCVR";
            this.tabMissingCVR.Padding = new System.Windows.Forms.Padding(3);
            this.tabMissingCVR.Size = new System.Drawing.Size(1097, 510);
            this.tabMissingCVR.TabIndex = 0;
            this.tabMissingCVR.Text = "Missing CVR";
            this.tabMissingCVR.UseVisualStyleBackColor = true;
            // 
            // scLeadsAndOptions
            // 
            this.scLeadsAndOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scLeadsAndOptions.Location = new System.Drawing.Point(3, 3);
            this.scLeadsAndOptions.Name = "scLeadsAndOptions";
            // 
            // scLeadsAndOptions.Panel1
            // 
            this.scLeadsAndOptions.Panel1.Controls.Add(this.dataGridViewLeads);
            // 
            // scLeadsAndOptions.Panel2
            // 
            this.scLeadsAndOptions.Panel2.Controls.Add(this.scSearchAndSuggestions);
            this.scLeadsAndOptions.Size = new System.Drawing.Size(1091, 504);
            this.scLeadsAndOptions.SplitterDistance = 550;
            this.scLeadsAndOptions.TabIndex = 1;
            // 
            // dataGridViewLeads
            // 
            this.dataGridViewLeads.Controls.Add(this.dataLoadingPicture);
            this.dataGridViewLeads.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewLeads.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewLeads.Margin = new System.Windows.Forms.Padding(10);
            // 
            // 
            // 
            this.dataGridViewLeads.MasterTemplate.AllowAddNewRow = false;
            this.dataGridViewLeads.MasterTemplate.AllowDeleteRow = false;
            this.dataGridViewLeads.MasterTemplate.EnableFiltering = true;
            this.dataGridViewLeads.MasterTemplate.EnableGrouping = false;
            this.dataGridViewLeads.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.dataGridViewLeads.Name = "dataGridViewLeads";
            this.dataGridViewLeads.Padding = new System.Windows.Forms.Padding(10);
            this.dataGridViewLeads.ReadOnly = true;
            this.dataGridViewLeads.ShowGroupPanel = false;
            this.dataGridViewLeads.Size = new System.Drawing.Size(550, 504);
            this.dataGridViewLeads.TabIndex = 181;
            this.dataGridViewLeads.Text = "radGridView1";
            this.dataGridViewLeads.SelectionChanged += new System.EventHandler(this.dataGridViewLeads_SelectionChanged);
            // 
            // dataLoadingPicture
            // 
            this.dataLoadingPicture.BackColor = System.Drawing.Color.White;
            this.dataLoadingPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataLoadingPicture.Image = global::jalvano.Properties.Resources.ezgif_com_crop;
            this.dataLoadingPicture.InitialImage = ((System.Drawing.Image)(resources.GetObject("dataLoadingPicture.InitialImage")));
            this.dataLoadingPicture.Location = new System.Drawing.Point(10, 10);
            this.dataLoadingPicture.Name = "dataLoadingPicture";
            this.dataLoadingPicture.Size = new System.Drawing.Size(530, 484);
            this.dataLoadingPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.dataLoadingPicture.TabIndex = 4;
            this.dataLoadingPicture.TabStop = false;
            this.dataLoadingPicture.Visible = false;
            // 
            // scSearchAndSuggestions
            // 
            this.scSearchAndSuggestions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scSearchAndSuggestions.Location = new System.Drawing.Point(0, 0);
            this.scSearchAndSuggestions.Name = "scSearchAndSuggestions";
            this.scSearchAndSuggestions.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // scSearchAndSuggestions.Panel1
            // 
            this.scSearchAndSuggestions.Panel1.Controls.Add(this.scSearchAndQuestions);
            // 
            // scSearchAndSuggestions.Panel2
            // 
            this.scSearchAndSuggestions.Panel2.Controls.Add(this.dataGridViewSearcResult);
            this.scSearchAndSuggestions.Size = new System.Drawing.Size(537, 504);
            this.scSearchAndSuggestions.SplitterDistance = 224;
            this.scSearchAndSuggestions.TabIndex = 0;
            // 
            // scSearchAndQuestions
            // 
            this.scSearchAndQuestions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scSearchAndQuestions.Location = new System.Drawing.Point(0, 0);
            this.scSearchAndQuestions.Name = "scSearchAndQuestions";
            this.scSearchAndQuestions.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // scSearchAndQuestions.Panel1
            // 
            this.scSearchAndQuestions.Panel1.Controls.Add(this.gbSearch);
            // 
            // scSearchAndQuestions.Panel2
            // 
            this.scSearchAndQuestions.Panel2.Controls.Add(this.gbQuestions);
            this.scSearchAndQuestions.Size = new System.Drawing.Size(537, 224);
            this.scSearchAndQuestions.SplitterDistance = 63;
            this.scSearchAndQuestions.TabIndex = 0;
            // 
            // gbSearch
            // 
            this.gbSearch.Controls.Add(this.lblPostalCode);
            this.gbSearch.Controls.Add(this.txtPostalCode);
            this.gbSearch.Controls.Add(this.label1);
            this.gbSearch.Controls.Add(this.numericUpDown1);
            this.gbSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbSearch.Location = new System.Drawing.Point(0, 0);
            this.gbSearch.Name = "gbSearch";
            this.gbSearch.Size = new System.Drawing.Size(537, 63);
            this.gbSearch.TabIndex = 0;
            this.gbSearch.TabStop = false;
            this.gbSearch.Text = "Search";
            // 
            // lblPostalCode
            // 
            this.lblPostalCode.AutoSize = true;
            this.lblPostalCode.Location = new System.Drawing.Point(130, 17);
            this.lblPostalCode.Name = "lblPostalCode";
            this.lblPostalCode.Size = new System.Drawing.Size(68, 13);
            this.lblPostalCode.TabIndex = 4;
            this.lblPostalCode.Text = "Postal Code";
            // 
            // txtPostalCode
            // 
            this.txtPostalCode.Location = new System.Drawing.Point(133, 32);
            this.txtPostalCode.Name = "txtPostalCode";
            this.txtPostalCode.Size = new System.Drawing.Size(100, 20);
            this.txtPostalCode.TabIndex = 3;
            this.txtPostalCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPostalCode_KeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Results";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(12, 32);
            this.numericUpDown1.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(85, 20);
            this.numericUpDown1.TabIndex = 1;
            this.numericUpDown1.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // gbQuestions
            // 
            this.gbQuestions.Controls.Add(this.btnCancel);
            this.gbQuestions.Controls.Add(this.txtChoosenCvr);
            this.gbQuestions.Controls.Add(this.label4);
            this.gbQuestions.Controls.Add(this.txtPhone);
            this.gbQuestions.Controls.Add(this.label5);
            this.gbQuestions.Controls.Add(this.txtCVRP);
            this.gbQuestions.Controls.Add(this.lblName);
            this.gbQuestions.Controls.Add(this.txtName);
            this.gbQuestions.Controls.Add(this.label2);
            this.gbQuestions.Controls.Add(this.txtCVR);
            this.gbQuestions.Controls.Add(this.btnSearchLead);
            this.gbQuestions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbQuestions.Location = new System.Drawing.Point(0, 0);
            this.gbQuestions.Name = "gbQuestions";
            this.gbQuestions.Size = new System.Drawing.Size(537, 157);
            this.gbQuestions.TabIndex = 0;
            this.gbQuestions.TabStop = false;
            this.gbQuestions.Text = "Questions";
            // 
            // btnCancel
            // 
            this.btnCancel.Enabled = false;
            this.btnCancel.Location = new System.Drawing.Point(375, 87);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtChoosenCvr
            // 
            this.txtChoosenCvr.Location = new System.Drawing.Point(254, 87);
            this.txtChoosenCvr.Name = "txtChoosenCvr";
            this.txtChoosenCvr.ReadOnly = true;
            this.txtChoosenCvr.Size = new System.Drawing.Size(100, 20);
            this.txtChoosenCvr.TabIndex = 9;
            this.txtChoosenCvr.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(251, 29);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(40, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Phone";
            // 
            // txtPhone
            // 
            this.txtPhone.Location = new System.Drawing.Point(254, 45);
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.Size = new System.Drawing.Size(100, 20);
            this.txtPhone.TabIndex = 3;
            this.txtPhone.KeyDown += new System.Windows.Forms.KeyEventHandler(this.QuestionField_KeyDown);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(130, 29);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(34, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "CVRP";
            // 
            // txtCVRP
            // 
            this.txtCVRP.Location = new System.Drawing.Point(133, 45);
            this.txtCVRP.Name = "txtCVRP";
            this.txtCVRP.Size = new System.Drawing.Size(100, 20);
            this.txtCVRP.TabIndex = 2;
            this.txtCVRP.KeyDown += new System.Windows.Forms.KeyEventHandler(this.QuestionField_KeyDown);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(9, 71);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(36, 13);
            this.lblName.TabIndex = 4;
            this.lblName.Text = "Name";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(12, 87);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(221, 20);
            this.txtName.TabIndex = 4;
            this.txtName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.QuestionField_KeyDown);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(28, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "CVR";
            // 
            // txtCVR
            // 
            this.txtCVR.Location = new System.Drawing.Point(12, 45);
            this.txtCVR.Name = "txtCVR";
            this.txtCVR.Size = new System.Drawing.Size(100, 20);
            this.txtCVR.TabIndex = 1;
            this.txtCVR.KeyDown += new System.Windows.Forms.KeyEventHandler(this.QuestionField_KeyDown);
            // 
            // btnSearchLead
            // 
            this.btnSearchLead.Location = new System.Drawing.Point(375, 45);
            this.btnSearchLead.Name = "btnSearchLead";
            this.btnSearchLead.Size = new System.Drawing.Size(75, 23);
            this.btnSearchLead.TabIndex = 5;
            this.btnSearchLead.Text = "Search";
            this.btnSearchLead.UseVisualStyleBackColor = true;
            this.btnSearchLead.Click += new System.EventHandler(this.btnSearchLead_Click);
            // 
            // dataGridViewSearcResult
            // 
            this.dataGridViewSearcResult.Controls.Add(this.dataSearchPicture);
            this.dataGridViewSearcResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewSearcResult.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewSearcResult.Margin = new System.Windows.Forms.Padding(10);
            // 
            // 
            // 
            this.dataGridViewSearcResult.MasterTemplate.AllowAddNewRow = false;
            this.dataGridViewSearcResult.MasterTemplate.AllowDeleteRow = false;
            this.dataGridViewSearcResult.MasterTemplate.EnableFiltering = true;
            this.dataGridViewSearcResult.MasterTemplate.EnableGrouping = false;
            this.dataGridViewSearcResult.MasterTemplate.MultiSelect = true;
            this.dataGridViewSearcResult.MasterTemplate.ViewDefinition = tableViewDefinition2;
            this.dataGridViewSearcResult.Name = "dataGridViewSearcResult";
            this.dataGridViewSearcResult.Padding = new System.Windows.Forms.Padding(10);
            this.dataGridViewSearcResult.ReadOnly = true;
            this.dataGridViewSearcResult.ShowGroupPanel = false;
            this.dataGridViewSearcResult.Size = new System.Drawing.Size(537, 276);
            this.dataGridViewSearcResult.TabIndex = 181;
            this.dataGridViewSearcResult.Text = "radGridView1";
            // 
            // dataSearchPicture
            // 
            this.dataSearchPicture.BackColor = System.Drawing.Color.White;
            this.dataSearchPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataSearchPicture.Image = global::jalvano.Properties.Resources.ezgif_com_crop;
            this.dataSearchPicture.InitialImage = ((System.Drawing.Image)(resources.GetObject("dataSearchPicture.InitialImage")));
            this.dataSearchPicture.Location = new System.Drawing.Point(10, 10);
            this.dataSearchPicture.Name = "dataSearchPicture";
            this.dataSearchPicture.Size = new System.Drawing.Size(517, 256);
            this.dataSearchPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.dataSearchPicture.TabIndex = 5;
            this.dataSearchPicture.TabStop = false;
            this.dataSearchPicture.Visible = false;
            // 
            // frmLeadsError
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1105, 536);
            this.Controls.Add(this.tabControl1);
            this.Name = "frmLeadsError";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "frmLeadsError";
            this.Load += new System.EventHandler(this.frmLeadsError_Load);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.tabControl1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabMissingCVR.ResumeLayout(false);
            this.scLeadsAndOptions.Panel1.ResumeLayout(false);
            this.scLeadsAndOptions.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scLeadsAndOptions)).EndInit();
            this.scLeadsAndOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLeads.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLeads)).EndInit();
            this.dataGridViewLeads.ResumeLayout(false);
            this.dataGridViewLeads.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataLoadingPicture)).EndInit();
            this.scSearchAndSuggestions.Panel1.ResumeLayout(false);
            this.scSearchAndSuggestions.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scSearchAndSuggestions)).EndInit();
            this.scSearchAndSuggestions.ResumeLayout(false);
            this.scSearchAndQuestions.Panel1.ResumeLayout(false);
            this.scSearchAndQuestions.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scSearchAndQuestions)).EndInit();
            this.scSearchAndQuestions.ResumeLayout(false);
            this.gbSearch.ResumeLayout(false);
            this.gbSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.gbQuestions.ResumeLayout(false);
            this.gbQuestions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSearcResult.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSearcResult)).EndInit();
            this.dataGridViewSearcResult.ResumeLayout(false);
            this.dataGridViewSearcResult.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataSearchPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabMissingCVR;
        private System.Windows.Forms.SplitContainer scLeadsAndOptions;
        private Telerik.WinControls.UI.RadGridView dataGridViewLeads;
        private System.Windows.Forms.SplitContainer scSearchAndSuggestions;
        private System.Windows.Forms.SplitContainer scSearchAndQuestions;
        private System.Windows.Forms.GroupBox gbSearch;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.GroupBox gbQuestions;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtPhone;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtCVRP;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtCVR;
        private System.Windows.Forms.Button btnSearchLead;
        private Telerik.WinControls.UI.RadGridView dataGridViewSearcResult;
        private System.Windows.Forms.PictureBox dataLoadingPicture;
        private System.Windows.Forms.PictureBox dataSearchPicture;
        private System.Windows.Forms.TextBox txtChoosenCvr;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblPostalCode;
        private System.Windows.Forms.TextBox txtPostalCode;
    }
}
