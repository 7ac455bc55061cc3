using System.Diagnostics;
using System.Windows.Forms;

namespace jalvoTra
{
    /// <summary>
    /// Asks what to do with a document just made: open it, print it, or nothing (cancel).
    /// IsCanceled tells callers afterwards whether the user cancelled the last choice.
    /// </summary>
    public class frmPrintOptions : Telerik.WinControls.UI.RadForm
    {
        /// <summary>True when the user cancelled the last print options shown.</summary>
        public static bool IsCanceled { get; private set; }

        private const DialogResult Open = DialogResult.Yes;
        private const DialogResult Print = DialogResult.OK;

        public frmPrintOptions(string title)
        {
            Text = string.IsNullOrEmpty(title) ? Translations.Translation.GetTranslation("Print") : title;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.LeftToRight };
            var open = new Button { Text = Translations.Translation.GetTranslation("Open"), DialogResult = Open };
            var print = new Button { Text = Translations.Translation.GetTranslation("Print"), DialogResult = Print };
            var cancel = new Button { Text = Translations.Translation.GetTranslation("Cancel"), DialogResult = DialogResult.Cancel };
            buttons.Controls.Add(open);
            buttons.Controls.Add(print);
            buttons.Controls.Add(cancel);
            Controls.Add(buttons);
            AcceptButton = open;
            CancelButton = cancel;
            StartPosition = FormStartPosition.CenterParent;
            Width = 300;
            Height = 90;
        }

        /// <summary>
        /// Shows the options for the file and does what the user picks (opens it, or has the
        /// system print it). False, with IsCanceled set, when the user cancels.
        /// </summary>
        public static bool ShowFor(string file, string title = null)
        {
            DialogResult result;
            using (var form = new frmPrintOptions(title))
                result = form.ShowDialog();
            IsCanceled = result != Open && result != Print;
            if (result == Open)
                Process.Start(file);
            else if (result == Print)
                Process.Start(new ProcessStartInfo(file) { Verb = "print", UseShellExecute = true });
            return !IsCanceled;
        }
    }
}
