using DevExpress.XtraEditors;

namespace elbeLix
{
    /// <summary>
    /// A user control with no child controls. It holds only the designer container and sets
    /// font-based auto scaling.
    /// </summary>
    public class RadFilterViewMenuItem : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components = null;

        public RadFilterViewMenuItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The designer container is disposed only on the explicit path. On the finalizer path only
        /// the base cleanup runs.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
