namespace jalvoTra
{
    partial class RadFilterViewCompanyWlOperatorItem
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

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.comBoWloperator = new elbeLix.iRadDropDownList();
            this.checkedComBoEmployee = new Telerik.WinControls.UI.RadCheckedDropDownList();
            this.lblEmployee = new Telerik.WinControls.UI.RadLabel();
            this.radFilterViewCompanyItem1 = new jalvoTra.RadFilterViewCompanyItem();
            ((System.ComponentModel.ISupportInitialize)(this.comBoWloperator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkedComBoEmployee)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblEmployee)).BeginInit();
            this.SuspendLayout();
            // 
            // comBoWloperator
            // 
            this.comBoWloperator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comBoWloperator.AutoSize = false;
            this.comBoWloperator.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.comBoWloperator.Location = new System.Drawing.Point(0, 0);
            this.comBoWloperator.Name = "comBoWloperator";
            this.comBoWloperator.Size = new System.Drawing.Size(196, 20);
            this.comBoWloperator.TabIndex = 1;
            this.comBoWloperator.Text = "iRadDropDownList1";
            this.comBoWloperator.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.comBoWloperator_SelectedIndexChanged);
            // 
            // checkedComBoEmployee
            // 
            this.checkedComBoEmployee.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkedComBoEmployee.Location = new System.Drawing.Point(0, 92);
            this.checkedComBoEmployee.Name = "checkedComBoEmployee";
            this.checkedComBoEmployee.Size = new System.Drawing.Size(196, 20);
            this.checkedComBoEmployee.TabIndex = 9;
            this.checkedComBoEmployee.Visible = false;
            this.checkedComBoEmployee.ItemCheckedChanged += new Telerik.WinControls.UI.RadCheckedListDataItemEventHandler(this.checkedComBoEmployee_ItemCheckedChanged);
            // 
            // lblEmployee
            // 
            this.lblEmployee.Location = new System.Drawing.Point(-1, 73);
            this.lblEmployee.Name = "lblEmployee";
            this.lblEmployee.Size = new System.Drawing.Size(55, 18);
            this.lblEmployee.TabIndex = 10;
            this.lblEmployee.Text = "Employee";
            this.lblEmployee.Visible = false;
            // 
            // radFilterViewCompanyItem1
            // 
            this.radFilterViewCompanyItem1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.radFilterViewCompanyItem1.ComboData = null;
            this.radFilterViewCompanyItem1.DataSource = null;
            this.radFilterViewCompanyItem1.Location = new System.Drawing.Point(0, 23);
            this.radFilterViewCompanyItem1.Margin = new System.Windows.Forms.Padding(0);
            this.radFilterViewCompanyItem1.Name = "radFilterViewCompanyItem1";
            this.radFilterViewCompanyItem1.ProgramId = 0;
            this.radFilterViewCompanyItem1.Size = new System.Drawing.Size(196, 54);
            this.radFilterViewCompanyItem1.TabIndex = 0;
            // 
            // RadFilterViewCompanyWlOperatorItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radFilterViewCompanyItem1);
            this.Controls.Add(this.lblEmployee);
            this.Controls.Add(this.checkedComBoEmployee);
            this.Controls.Add(this.comBoWloperator);
            this.Name = "RadFilterViewCompanyWlOperatorItem";
            this.Size = new System.Drawing.Size(197, 113);
            ((System.ComponentModel.ISupportInitialize)(this.comBoWloperator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkedComBoEmployee)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblEmployee)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private RadFilterViewCompanyItem radFilterViewCompanyItem1;
        private elbeLix.iRadDropDownList comBoWloperator;
        private Telerik.WinControls.UI.RadCheckedDropDownList checkedComBoEmployee;
        internal Telerik.WinControls.UI.RadLabel lblEmployee;

    }
}
