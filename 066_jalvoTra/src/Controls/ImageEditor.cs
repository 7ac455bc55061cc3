using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace jalvoTra
{
    /// <summary>
    /// Shows an image field of a record: the picture, a browse box (Editor) to pick a new image
    /// file and a button that clears the image (OnClearImage; the owner clears the field).
    /// </summary>
    public class ImageEditor : UserControl
    {
        private readonly PictureBox pictureBox = new PictureBox();
        private readonly Button clearButton = new Button();

        public ImageEditor()
        {
            Editor = new RadBrowseEditor { Dock = DockStyle.Top };
            Editor.BrowseDialog = new OpenFileDialog { Filter = "Images|*.png;*.jpg;*.jpeg;*.gif;*.bmp|All files|*.*" };
            clearButton.Text = "X";
            clearButton.Width = 24;
            clearButton.Dock = DockStyle.Right;
            clearButton.Click += (s, e) => OnClearImage?.Invoke();
            pictureBox.Dock = DockStyle.Fill;
            pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            Controls.Add(pictureBox);
            Controls.Add(clearButton);
            Controls.Add(Editor);
            Height = 120;
        }

        public RadBrowseEditor Editor { get; }

        public event Action OnClearImage;

        /// <summary>Shows the image in the given bytes; null or empty clears the picture.</summary>
        public void SetImage(byte[] data)
        {
            Image old = pictureBox.Image;
            pictureBox.Image = null;
            old?.Dispose();
            if (data == null || data.Length == 0)
                return;
            using (var stream = new MemoryStream(data))
            using (var image = Image.FromStream(stream))
            {
                pictureBox.Image = new Bitmap(image);
            }
        }
    }
}
