using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace elbeLix
{
    /// <summary>
    /// A text box with a small image at its left edge (a magnifier for search boxes, a person for
    /// names, a phone for numbers).
    /// </summary>
    public class RadIconTextBox : RadTextBox
    {
        private readonly PictureBox iconBox = new PictureBox
        {
            Dock = DockStyle.Left,
            Width = 18,
            SizeMode = PictureBoxSizeMode.CenterImage,
            Visible = false,
        };

        public RadIconTextBox()
        {
            Controls.Add(iconBox);
        }

        /// <summary>The image shown at the left edge; null shows none.</summary>
        public Image Icon
        {
            get => iconBox.Image;
            set
            {
                iconBox.Image = value;
                iconBox.Visible = value != null;
            }
        }
    }
}
