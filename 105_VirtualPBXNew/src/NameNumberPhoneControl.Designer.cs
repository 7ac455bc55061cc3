using Microsoft.VisualBasic.CompilerServices;

namespace VirtualPBXNew
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class NameNumberPhoneControl : System.Windows.Forms.UserControl
    {
        public NameNumberPhoneControl()
        {
            InitializeComponent();
        }

        //UserControl overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.txt = new elbeLix.RadIconTextBox();
            this.txtName = new elbeLix.RadIconTextBox();
            this.lbl = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)this.txt).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.txtName).BeginInit();
            this.SuspendLayout();
            // 
            // txt
            // 
            this.txt.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.txt.Icon = global::VirtualPBXNew.My.Resources.Resources.number;
            this.txt.Location = new System.Drawing.Point(14, 47);
            this.txt.Name = "txt";
            this.txt.NullText = "Number";
            this.txt.Size = new System.Drawing.Size(162, 24);
            this.txt.TabIndex = 15;
            // 
            // txtName
            // 
            this.txtName.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.txtName.Icon = global::VirtualPBXNew.My.Resources.Resources.user;
            this.txtName.Location = new System.Drawing.Point(14, 17);
            this.txtName.Name = "txtName";
            this.txtName.NullText = "Name";
            this.txtName.Size = new System.Drawing.Size(162, 24);
            this.txtName.TabIndex = 14;
            // 
            // lbl
            // 
            this.lbl.AutoSize = true;
            this.lbl.Location = new System.Drawing.Point(2, -1);
            this.lbl.Name = "lbl";
            this.lbl.Size = new System.Drawing.Size(39, 13);
            this.lbl.TabIndex = 16;
            this.lbl.Text = "Label1";
            // 
            // NameNumberPhoneControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbl);
            this.Controls.Add(this.txt);
            this.Controls.Add(this.txtName);
            this.Name = "NameNumberPhoneControl";
            this.Size = new System.Drawing.Size(188, 80);
            ((System.ComponentModel.ISupportInitialize)this.txt).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.txtName).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        internal elbeLix.RadIconTextBox txt;
        internal elbeLix.RadIconTextBox txtName;
        internal System.Windows.Forms.Label lbl;

        public Telerik.WinControls.UI.RadTextBox TextBox_Number
        {
            get
            {
                return this.txt;
            }
        }
        public Telerik.WinControls.UI.RadTextBox TextBox_Name
        {
            get
            {
                return this.txtName;
            }
        }
        public string LabelNo
        {
            get { return this.lbl.Text; }
            set { this.lbl.Text = value; }
        }
    }

}
