namespace jalvano
{
    partial class frmGigaset
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnUrlOrMacTest = new System.Windows.Forms.Button();
            this.btnAllDereg = new System.Windows.Forms.Button();
            this.btnAll = new System.Windows.Forms.Button();
            this.cmbExtensions = new System.Windows.Forms.ComboBox();
            this.btnCheck = new System.Windows.Forms.Button();
            this.cmbPhoneType = new System.Windows.Forms.ComboBox();
            this.btnDeregister = new System.Windows.Forms.Button();
            this.btnRegister = new System.Windows.Forms.Button();
            this.txtShowResults = new System.Windows.Forms.TextBox();
            this.btnList = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // btnUrlOrMacTest
            // 
            this.btnUrlOrMacTest.Location = new System.Drawing.Point(9, 217);
            this.btnUrlOrMacTest.Name = "btnUrlOrMacTest";
            this.btnUrlOrMacTest.Size = new System.Drawing.Size(120, 23);
            this.btnUrlOrMacTest.TabIndex = 29;
            this.btnUrlOrMacTest.Text = "URL or MAC Test";
            this.btnUrlOrMacTest.UseVisualStyleBackColor = true;
            this.btnUrlOrMacTest.Click += new System.EventHandler(this.btnUrlOrMacTest_Click);
            // 
            // btnAllDereg
            // 
            this.btnAllDereg.Location = new System.Drawing.Point(9, 188);
            this.btnAllDereg.Name = "btnAllDereg";
            this.btnAllDereg.Size = new System.Drawing.Size(120, 23);
            this.btnAllDereg.TabIndex = 26;
            this.btnAllDereg.Text = "Dereg All";
            this.btnAllDereg.UseVisualStyleBackColor = true;
            this.btnAllDereg.Click += new System.EventHandler(this.btnAllDereg_Click);
            // 
            // btnAll
            // 
            this.btnAll.Location = new System.Drawing.Point(9, 159);
            this.btnAll.Name = "btnAll";
            this.btnAll.Size = new System.Drawing.Size(120, 23);
            this.btnAll.TabIndex = 25;
            this.btnAll.Text = "All";
            this.btnAll.UseVisualStyleBackColor = true;
            this.btnAll.Click += new System.EventHandler(this.btnAll_Click);
            // 
            // cmbExtensions
            // 
            this.cmbExtensions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbExtensions.FormattingEnabled = true;
            this.cmbExtensions.Location = new System.Drawing.Point(9, 42);
            this.cmbExtensions.Name = "cmbExtensions";
            this.cmbExtensions.Size = new System.Drawing.Size(120, 21);
            this.cmbExtensions.TabIndex = 24;
            // 
            // btnCheck
            // 
            this.btnCheck.Location = new System.Drawing.Point(9, 130);
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new System.Drawing.Size(120, 23);
            this.btnCheck.TabIndex = 23;
            this.btnCheck.Text = "Check";
            this.btnCheck.UseVisualStyleBackColor = true;
            this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
            // 
            // cmbPhoneType
            // 
            this.cmbPhoneType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbPhoneType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPhoneType.FormattingEnabled = true;
            this.cmbPhoneType.Items.AddRange(new object[] {
            "snommp",
            "m3",
            "snomm9",
            "snom300",
            "snom320",
            "snom360",
            "snom370",
            "snomd375",
            "snom710",
            "snom720",
            "snom760",
            "snom820",
            "snom821",
            "snom870"});
            this.cmbPhoneType.Location = new System.Drawing.Point(135, 12);
            this.cmbPhoneType.Name = "cmbPhoneType";
            this.cmbPhoneType.Size = new System.Drawing.Size(249, 21);
            this.cmbPhoneType.TabIndex = 22;
            // 
            // btnDeregister
            // 
            this.btnDeregister.Location = new System.Drawing.Point(9, 100);
            this.btnDeregister.Name = "btnDeregister";
            this.btnDeregister.Size = new System.Drawing.Size(120, 23);
            this.btnDeregister.TabIndex = 21;
            this.btnDeregister.Text = "Deregister";
            this.btnDeregister.UseVisualStyleBackColor = true;
            this.btnDeregister.Click += new System.EventHandler(this.btnDeregister_Click);
            // 
            // btnRegister
            // 
            this.btnRegister.Location = new System.Drawing.Point(9, 70);
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.Size = new System.Drawing.Size(120, 23);
            this.btnRegister.TabIndex = 20;
            this.btnRegister.Text = "Register";
            this.btnRegister.UseVisualStyleBackColor = true;
            this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
            // 
            // txtShowResults
            // 
            this.txtShowResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtShowResults.Location = new System.Drawing.Point(135, 42);
            this.txtShowResults.Multiline = true;
            this.txtShowResults.Name = "txtShowResults";
            this.txtShowResults.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtShowResults.Size = new System.Drawing.Size(249, 197);
            this.txtShowResults.TabIndex = 19;
            // 
            // btnList
            // 
            this.btnList.Location = new System.Drawing.Point(9, 12);
            this.btnList.Name = "btnList";
            this.btnList.Size = new System.Drawing.Size(120, 23);
            this.btnList.TabIndex = 18;
            this.btnList.Text = "List";
            this.btnList.UseVisualStyleBackColor = true;
            this.btnList.Click += new System.EventHandler(this.btnList_Click);
            // 
            // frmGigaset
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(393, 251);
            this.Controls.Add(this.btnUrlOrMacTest);
            this.Controls.Add(this.btnAllDereg);
            this.Controls.Add(this.btnAll);
            this.Controls.Add(this.cmbExtensions);
            this.Controls.Add(this.btnCheck);
            this.Controls.Add(this.cmbPhoneType);
            this.Controls.Add(this.btnDeregister);
            this.Controls.Add(this.btnRegister);
            this.Controls.Add(this.txtShowResults);
            this.Controls.Add(this.btnList);
            this.Name = "frmGigaset";
            // 
            // 
            // 
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "frmGigaset";
            this.Load += new System.EventHandler(this.frmGigaset_Load);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.btnList, 0);
            this.Controls.SetChildIndex(this.txtShowResults, 0);
            this.Controls.SetChildIndex(this.btnRegister, 0);
            this.Controls.SetChildIndex(this.btnDeregister, 0);
            this.Controls.SetChildIndex(this.cmbPhoneType, 0);
            this.Controls.SetChildIndex(this.btnCheck, 0);
            this.Controls.SetChildIndex(this.cmbExtensions, 0);
            this.Controls.SetChildIndex(this.btnAll, 0);
            this.Controls.SetChildIndex(this.btnAllDereg, 0);
            this.Controls.SetChildIndex(this.btnUrlOrMacTest, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.Button btnUrlOrMacTest;
        internal System.Windows.Forms.Button btnAllDereg;
        internal System.Windows.Forms.Button btnAll;
        internal System.Windows.Forms.ComboBox cmbExtensions;
        internal System.Windows.Forms.Button btnCheck;
        internal System.Windows.Forms.ComboBox cmbPhoneType;
        internal System.Windows.Forms.Button btnDeregister;
        internal System.Windows.Forms.Button btnRegister;
        internal System.Windows.Forms.TextBox txtShowResults;
        internal System.Windows.Forms.Button btnList;
    }
}
