// Stand-in for Telerik's WinForms controls (Telerik.WinControls.UI): RadBrowseEditor, a text box
// with a button that opens a file (or folder) dialog, built on System.Windows.Forms controls.
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public class RadBrowseEditor : UserControl
    {
        private readonly TextBox textBox = new TextBox();
        private readonly Button browseButton = new Button();

        public RadBrowseEditor()
        {
            browseButton.Text = "...";
            browseButton.Dock = DockStyle.Right;
            browseButton.Width = 24;
            browseButton.Click += (s, e) => Browse();
            textBox.Dock = DockStyle.Fill;
            textBox.TextChanged += (s, e) => OnTextChanged(e);
            Controls.Add(textBox);
            Controls.Add(browseButton);
            Height = textBox.PreferredHeight;
        }

        /// <summary>
        /// Nothing in this stub reads DialogType, so Browse always shows BrowseDialog, an
        /// OpenFileDialog unless replaced. In Telerik's RadBrowseEditor, setting DialogType chooses
        /// which dialog opens.
        /// </summary>
        public BrowseEditorDialogType DialogType { get; set; }

        public CommonDialog BrowseDialog { get; set; } = new OpenFileDialog();

        public event DialogClosedEventHandler DialogClosed;

        /// <summary>The chosen path.</summary>
        public string Value
        {
            get => textBox.Text;
            set => textBox.Text = value;
        }

        public override string Text
        {
            get => textBox.Text;
            set => textBox.Text = value;
        }

        public bool ReadOnly
        {
            get => textBox.ReadOnly;
            set => textBox.ReadOnly = value;
        }

        /// <summary>Opens the dialog, puts the chosen path in Value and raises DialogClosed.</summary>
        public void Browse()
        {
            var result = BrowseDialog.ShowDialog();
            if (result == DialogResult.OK && BrowseDialog is FileDialog fd) Value = fd.FileName;
            else if (result == DialogResult.OK && BrowseDialog is FolderBrowserDialog fb) Value = fb.SelectedPath;
            DialogClosed?.Invoke(this, new DialogClosedEventArgs(result));
        }

        protected override void OnEnabledChanged(System.EventArgs e)
        {
            base.OnEnabledChanged(e);
            browseButton.Enabled = Enabled;
        }
    }
}
