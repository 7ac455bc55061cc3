using System.Drawing;
using System.Windows.Forms;

namespace jalvoTra.Dialogs
{
    /// <summary>
    /// A small window with a running progress bar, shown while something downloads or loads; its
    /// title (Text) tells what.
    /// </summary>
    public class LoadingIconForm : Form
    {
        public LoadingIconForm()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ControlBox = false;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(208, 40);
            Controls.Add(new ProgressBar
            {
                Style = ProgressBarStyle.Marquee,
                MarqueeAnimationSpeed = 30,
                Dock = DockStyle.Fill,
                Margin = new Padding(8)
            });
            Padding = new Padding(8);
        }
    }
}
