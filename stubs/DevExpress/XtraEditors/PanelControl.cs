// Stand-in for DevExpress.XtraEditors.PanelControl (DevExpress WinForms), built on System.Windows.Forms.Panel.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>A bordered panel that groups controls; BeginInit/EndInit hold its layout.</summary>
    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl()
        {
            base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        public void BeginInit()
        {
            SuspendLayout();
        }

        public void EndInit()
        {
            ResumeLayout(true);
        }
    }
}
