namespace jalvoTra
{
    partial class frmCompanyLocationSetup
    {
        System.Windows.Forms.BindingSource locationNumbers = new System.Windows.Forms.BindingSource();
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
            this.listBoxLocations = new System.Windows.Forms.ListBox();
            this.listboxLocationNumbers = new System.Windows.Forms.ListBox();
            this.listBoxAllNumbers = new System.Windows.Forms.ListBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lblLocationNumber = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblNoLocations = new System.Windows.Forms.Label();
            this.panelEdit = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            this.panelEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // listBoxLocations
            // 
            this.listBoxLocations.FormattingEnabled = true;
            this.listBoxLocations.Location = new System.Drawing.Point(16, 30);
            this.listBoxLocations.Name = "listBoxLocations";
            this.listBoxLocations.Size = new System.Drawing.Size(193, 368);
            this.listBoxLocations.Sorted = true;
            this.listBoxLocations.TabIndex = 0;
            this.listBoxLocations.SelectedIndexChanged += new System.EventHandler(this.ListBoxLocations_SelectedIndexChanged);
            // 
            // listboxLocationNumbers
            // 
            this.listboxLocationNumbers.FormattingEnabled = true;
            this.listboxLocationNumbers.Location = new System.Drawing.Point(276, 30);
            this.listboxLocationNumbers.Name = "listboxLocationNumbers";
            this.listboxLocationNumbers.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listboxLocationNumbers.Size = new System.Drawing.Size(193, 368);
            this.listboxLocationNumbers.TabIndex = 1;
            // 
            // listBoxAllNumbers
            // 
            this.listBoxAllNumbers.FormattingEnabled = true;
            this.listBoxAllNumbers.Location = new System.Drawing.Point(556, 30);
            this.listBoxAllNumbers.Name = "listBoxAllNumbers";
            this.listBoxAllNumbers.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxAllNumbers.Size = new System.Drawing.Size(193, 368);
            this.listBoxAllNumbers.TabIndex = 2;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(475, 174);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.BtnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(475, 203);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 4;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.BtnRemove_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Locations";
            // 
            // lblLocationNumber
            // 
            this.lblLocationNumber.AutoSize = true;
            this.lblLocationNumber.Location = new System.Drawing.Point(273, 11);
            this.lblLocationNumber.Name = "lblLocationNumber";
            this.lblLocationNumber.Size = new System.Drawing.Size(66, 13);
            this.lblLocationNumber.TabIndex = 6;
            this.lblLocationNumber.Text = "Numbers in";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(553, 11);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(69, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "All Numbers";
            // 
            // lblNoLocations
            // 
            this.lblNoLocations.AutoSize = true;
            this.lblNoLocations.ForeColor = System.Drawing.Color.Red;
            this.lblNoLocations.Location = new System.Drawing.Point(9, 18);
            this.lblNoLocations.Name = "lblNoLocations";
            this.lblNoLocations.Size = new System.Drawing.Size(72, 13);
            this.lblNoLocations.TabIndex = 14;
            this.lblNoLocations.Text = "No locations";
            this.lblNoLocations.Visible = false;
            // 
            // panelEdit
            // 
            this.panelEdit.Controls.Add(this.label1);
            this.panelEdit.Controls.Add(this.listBoxLocations);
            this.panelEdit.Controls.Add(this.listboxLocationNumbers);
            this.panelEdit.Controls.Add(this.label3);
            this.panelEdit.Controls.Add(this.listBoxAllNumbers);
            this.panelEdit.Controls.Add(this.lblLocationNumber);
            this.panelEdit.Controls.Add(this.btnAdd);
            this.panelEdit.Controls.Add(this.btnRemove);
            this.panelEdit.Location = new System.Drawing.Point(12, 12);
            this.panelEdit.Name = "panelEdit";
            this.panelEdit.Size = new System.Drawing.Size(821, 454);
            this.panelEdit.TabIndex = 15;
            this.panelEdit.Visible = false;
            // 
            // frmCompanyLocationSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(845, 478);
            this.Controls.Add(this.panelEdit);
            this.Controls.Add(this.lblNoLocations);
            this.Name = "frmCompanyLocationSetup";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "Company Location Numbers";
            this.Load += new System.EventHandler(this.FrmCompanyLocationSetup_Load);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.lblNoLocations, 0);
            this.Controls.SetChildIndex(this.panelEdit, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            this.panelEdit.ResumeLayout(false);
            this.panelEdit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox listBoxLocations;
        private System.Windows.Forms.ListBox listboxLocationNumbers;
        private System.Windows.Forms.ListBox listBoxAllNumbers;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblLocationNumber;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblNoLocations;
        private System.Windows.Forms.Panel panelEdit;
    }
}
