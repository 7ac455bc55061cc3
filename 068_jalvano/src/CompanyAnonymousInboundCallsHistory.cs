using System.Windows.Forms;
using Telerik.WinControls.UI;
using Translations;

namespace jalvano
{
    /// <summary>
    /// Read-only list of the changes to a company's anonymous inbound calls setting; the caller
    /// binds the history rows to radGridView1.
    /// </summary>
    public class CompanyAnonymousInboundCallsHistory : Form
    {
        public RadGridView radGridView1;

        public CompanyAnonymousInboundCallsHistory()
        {
            Text = Translation.GetTranslation("Anonymous inbound calls history");
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Width = 700;
            Height = 400;

            radGridView1 = new RadGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowAddNewRow = false,
                AllowDeleteRow = false,
            };
            Controls.Add(radGridView1);
        }
    }
}
