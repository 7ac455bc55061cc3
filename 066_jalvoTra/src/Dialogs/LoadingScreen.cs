/*
 * Builds a borderless window fixed at 460 by 320 pixels and centered on screen, holding a
 * full-size background panel with a logo panel inside it.
 */
using System.Windows.Forms;

namespace jalvoTra.Dialogs
{
    public partial class LoadingScreen : Form
    {
        public LoadingScreen()
        {
            InitializeComponent();
        }
    }
}
