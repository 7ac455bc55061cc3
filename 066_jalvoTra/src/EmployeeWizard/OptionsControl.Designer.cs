namespace jalvoTra.EmployeeWizard
{
    partial class OptionsControl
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

        private void InitializeComponent()
        {
            this.radGroupBox1 = new Telerik.WinControls.UI.RadGroupBox();
            this.radioBtnManual = new Telerik.WinControls.UI.RadRadioButton();
            this.radioBtnExtension = new Telerik.WinControls.UI.RadRadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).BeginInit();
            this.radGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioBtnManual)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioBtnExtension)).BeginInit();
            this.SuspendLayout();
            // 
            // radGroupBox1
            // 
            this.radGroupBox1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBox1.Controls.Add(this.radioBtnManual);
            this.radGroupBox1.Controls.Add(this.radioBtnExtension);
            this.radGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radGroupBox1.GroupBoxStyle = Telerik.WinControls.UI.RadGroupBoxStyle.Office;
            this.radGroupBox1.HeaderText = "";
            this.radGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.radGroupBox1.Name = "radGroupBox1";
            this.radGroupBox1.Size = new System.Drawing.Size(216, 113);
            this.radGroupBox1.TabIndex = 2;
            // 
            // radioBtnManual
            // 
            this.radioBtnManual.CheckState = System.Windows.Forms.CheckState.Checked;
            this.radioBtnManual.Location = new System.Drawing.Point(15, 80);
            this.radioBtnManual.Name = "radioBtnManual";
            this.radioBtnManual.Size = new System.Drawing.Size(105, 18);
            this.radioBtnManual.TabIndex = 4;
            this.radioBtnManual.Text = "radRadioButton2";
            this.radioBtnManual.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            this.radioBtnManual.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.RadioBtnManual_ToggleStateChanged);
            // 
            // radioBtnExtension
            // 
            this.radioBtnExtension.Location = new System.Drawing.Point(15, 40);
            this.radioBtnExtension.Name = "radioBtnExtension";
            this.radioBtnExtension.Size = new System.Drawing.Size(105, 18);
            this.radioBtnExtension.TabIndex = 3;
            this.radioBtnExtension.TabStop = false;
            this.radioBtnExtension.Text = "radRadioButton1";
            // 
            // OptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radGroupBox1);
            this.Name = "OptionsControl";
            this.Size = new System.Drawing.Size(216, 113);
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).EndInit();
            this.radGroupBox1.ResumeLayout(false);
            this.radGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioBtnManual)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioBtnExtension)).EndInit();
            this.ResumeLayout(false);
        }

        private Telerik.WinControls.UI.RadGroupBox radGroupBox1;
        private Telerik.WinControls.UI.RadRadioButton radioBtnManual;
        private Telerik.WinControls.UI.RadRadioButton radioBtnExtension;
    }
}
