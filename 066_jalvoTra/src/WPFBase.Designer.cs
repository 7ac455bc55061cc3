using System.Windows.Controls;
using System.Windows.Forms.Integration;
using WpfWinforms;

namespace jalvoTra
{
    public abstract class WPFBase : mdiChild
    {
        private readonly Architecture.FormsView.BaseFormsUserControl _userControl;
        private System.ComponentModel.IContainer components = null;

        public WPFBase(Architecture.FormsView.BaseFormsUserControl userControl)
        {
            InitializeComponent();
         
            this._userControl = userControl;
            this._userControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._userControl.Location = new System.Drawing.Point(12, 12);
            this._userControl.Name = "userControl";
            this._userControl.Size = new System.Drawing.Size(1014, 496);
            this._userControl.TabIndex = 14;

            this.Controls.Add(this._userControl);
            this.Load += this.Loaded;
            this.Controls.SetChildIndex(this._userControl, 0);
        }

        private void Loaded(object sender, System.EventArgs e)
        {
            this._userControl.onClose = this.Close;
        }

        public override void OnFormClosed()
        { 
            this._userControl.OnClosed();
            base.OnFormClosed();
        }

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

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(477, 320);
            this.Name = "WPFBase";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "WPFBase";
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
