// Stand-in for DevExpress.XtraBars.PopupControlContainer (DevExpress WinForms): a hidden panel that is
// shown in front of its parent at a screen point and hidden again.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraBars
{
    public class PopupControlContainer : Panel, ISupportInitialize
    {
        private BorderStyles borderStyle;

        public PopupControlContainer() { }

        public PopupControlContainer(IContainer container) : this()
        {
            container?.Add(this);
        }

        public new BorderStyles BorderStyle
        {
            get => borderStyle;
            set
            {
                borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        /// <summary>Shows the popup with its corner at the screen point, kept inside its parent.</summary>
        public void ShowPopup(BarManager manager, Point screenPoint)
        {
            if (Parent != null)
            {
                var p = Parent.PointToClient(screenPoint);
                int x = System.Math.Max(0, System.Math.Min(p.X, Parent.ClientSize.Width - Width));
                int y = System.Math.Max(0, System.Math.Min(p.Y, Parent.ClientSize.Height - Height));
                Location = new Point(x, y);
            }
            Visible = true;
            BringToFront();
            Focus();
        }

        public void HidePopup() => Visible = false;

        public void BeginInit() => SuspendLayout();

        public void EndInit() => ResumeLayout(true);
    }
}
