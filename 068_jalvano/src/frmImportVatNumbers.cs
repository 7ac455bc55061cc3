/*
 * Gathers VAT numbers as free text, one per line, in a multiline box that can also be filled from
 * a file. GetLines turns the text into a cleaned, de-duplicated list, and RemoveEntitiesNotInList
 * reports the checkbox. Both are meant to be read after the dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Translations;

namespace jalvano
{
    /// <summary>
    /// Takes a list of VAT numbers, one a line, typed or pasted or loaded from a text file. On OK
    /// the caller reads the numbers with GetLines and whether the list replaces the present one
    /// (RemoveEntitiesNotInList) or only adds to it.
    /// </summary>
    public class frmImportVatNumbers : Form
    {
        /// <summary>
        /// AcceptsReturn lets Enter start a new line inside the box instead of pressing a default
        /// button.
        /// </summary>
        private readonly TextBox txtLines = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true, Width = 360, Height = 300 };
        private readonly CheckBox chkRemove = new CheckBox { AutoSize = true };

        public bool RemoveEntitiesNotInList => chkRemove.Checked;

        public frmImportVatNumbers()
        {
            Text = Translation.GetTranslation("Import VAT numbers");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            chkRemove.Text = Translation.GetTranslation("Remove VAT numbers not in the list");

            var layout = new TableLayoutPanel { ColumnCount = 1, AutoSize = true, Padding = new Padding(10) };
            layout.Controls.Add(new Label { Text = Translation.GetTranslation("VAT numbers, one per line"), AutoSize = true }, 0, 0);
            layout.Controls.Add(txtLines, 0, 1);
            layout.Controls.Add(chkRemove, 0, 2);

            var load = new Button { Text = Translation.GetTranslation("Load file..."), AutoSize = true };
            load.Click += Load_Click;
            // OK closes the dialog through its DialogResult without checking anything, so an empty
            // box still returns OK and GetLines gives an empty list.
            var ok = new Button { Text = Translation.GetTranslation("OK"), DialogResult = DialogResult.OK };
            var cancel = new Button { Text = Translation.GetTranslation("Cancel"), DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            // In a right-to-left flow the first control added sits furthest right. Cancel is
            // rightmost, then OK, and Load file... sits leftmost.
            buttons.Controls.Add(load);
            layout.Controls.Add(buttons, 0, 3);

            Controls.Add(layout);
            CancelButton = cancel;
        }

        private void Load_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Text (*.txt;*.csv)|*.txt;*.csv|All files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The whole file replaces the box's contents, so lines typed earlier are
                    // discarded.
                    txtLines.Text = File.ReadAllText(dialog.FileName);
                }
            }
        }

        /// <summary>The non-empty lines, trimmed, each VAT number once.</summary>
        public List<string> GetLines()
        {
            // Duplicates are compared ignoring case, and the first spelling is kept. For the lines
            // " BE0123 ", "" and "be0123", the result is ["BE0123"].
            return txtLines.Lines.Select(l => l.Trim()).Where(l => l.Length > 0).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        }
    }
}
