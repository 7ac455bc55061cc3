/*
 * A modal dialog that collects the prefix CSV import settings. Changing the file, the header flag
 * or the separator re-reads the file's first line into the column list, which Up and Down reorder.
 * OK checks the file and separator before setting Result. The caller then reads the public
 * properties and GetColumnOrder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Translations;

namespace jalvoTra.Dialogs
{
    /// <summary>
    /// Asks how a prefix CSV file is imported: the file, whether its first line is a header, the
    /// separator, whether the company's existing prefixes are removed first, and the order of the
    /// file's columns (read from the file's first line; the user can move them). Result is OK
    /// when the user confirmed with a file chosen.
    /// </summary>
    public class frmPrefixNVImportDialog : Form
    {
        /// <summary>
        /// Read-only, so the path only comes from the browse dialog.
        /// </summary>
        private readonly TextBox txtFile = new TextBox { Width = 260, ReadOnly = true };
        private readonly Button btnBrowse = new Button { Text = "...", Width = 30 };
        private readonly CheckBox chkHeader = new CheckBox { AutoSize = true, Checked = true };
        /// <summary>
        /// Starts as a semicolon; whatever text is typed, even several characters, is used whole as
        /// the separator.
        /// </summary>
        private readonly TextBox txtSeparator = new TextBox { Width = 40, Text = ";" };
        private readonly CheckBox chkRemoveExisting = new CheckBox { AutoSize = true };
        private readonly ListBox lstColumns = new ListBox { Width = 260, Height = 110 };

        /// <summary>
        /// Kept apart from the form's DialogResult: Ok_Click sets it to OK only after its checks
        /// pass, and any other close leaves it at Cancel.
        /// </summary>
        public DialogResult Result { get; private set; } = DialogResult.Cancel;
        public string SelectedFile => txtFile.Text;
        public bool HasHeader => chkHeader.Checked;
        public string CSVSeperator => txtSeparator.Text;
        public bool RemoveExisting => chkRemoveExisting.Checked;

        public frmPrefixNVImportDialog()
        {
            Text = Translation.GetTranslation("Import Prefixes");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            btnBrowse.Click += BtnBrowse_Click;
            // Toggling the header flag or editing the separator rebuilds the list, which also
            // discards any reordering already made.
            chkHeader.CheckedChanged += (s, e) => ReadColumns();
            txtSeparator.TextChanged += (s, e) => ReadColumns();

            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(10), Dock = DockStyle.Fill };
            var filePanel = new FlowLayoutPanel { AutoSize = true, Margin = new Padding(0) };
            filePanel.Controls.Add(txtFile);
            filePanel.Controls.Add(btnBrowse);
            AddRow(layout, "File", filePanel);
            AddRow(layout, "Has header", chkHeader);
            AddRow(layout, "Separator", txtSeparator);
            AddRow(layout, "Remove existing", chkRemoveExisting);

            var up = new Button { Text = Translation.GetTranslation("Up") };
            var down = new Button { Text = Translation.GetTranslation("Down") };
            up.Click += (s, e) => MoveColumn(-1);
            down.Click += (s, e) => MoveColumn(1);
            var columnPanel = new FlowLayoutPanel { AutoSize = true, Margin = new Padding(0) };
            var moveButtons = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.TopDown, Margin = new Padding(0) };
            moveButtons.Controls.Add(up);
            moveButtons.Controls.Add(down);
            columnPanel.Controls.Add(lstColumns);
            columnPanel.Controls.Add(moveButtons);
            AddRow(layout, "Column order", columnPanel);

            var ok = new Button { Text = Translation.GetTranslation("OK") };
            var cancel = new Button { Text = Translation.GetTranslation("Cancel"), DialogResult = DialogResult.Cancel };
            ok.Click += Ok_Click;
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            // The button row goes in the row after the last AddRow and spans both columns.
            layout.Controls.Add(buttons, 0, layout.RowCount);
            layout.SetColumnSpan(buttons, 2);

            Controls.Add(layout);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The file's columns in the order the user left them.</summary>
        public List<string> GetColumnOrder()
        {
            // The items are header names, or 1-based positions as strings when the file has no
            // header.
            return lstColumns.Items.Cast<string>().ToList();
        }

        private static void AddRow(TableLayoutPanel layout, string label, Control control)
        {
            // Uses the current row count as the new row's index and then bumps it, so rows stack
            // in call order: File is row 0, Column order is row 4, and the buttons land in row 5.
            int row = layout.RowCount++;
            layout.Controls.Add(new Label { Text = Translation.GetTranslation(label), AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            layout.Controls.Add(control, 1, row);
        }

        private void BtnBrowse_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "CSV (*.csv)|*.csv|All Files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtFile.Text = dialog.FileName;
                    ReadColumns();
                }
            }
        }

        /// <summary>
        /// Lists the columns of the file's first line: the header's names, or "1", "2", … (the
        /// positions) when the file has no header.
        /// </summary>
        private void ReadColumns()
        {
            lstColumns.Items.Clear();
            // With no existing file or an empty separator the list stays empty; this also happens
            // while the separator box is cleared mid-edit.
            if (!File.Exists(txtFile.Text) || txtSeparator.Text.Length == 0)
                return;
            // Only the first line is read. An empty file gives an empty line, which splits into
            // one empty field.
            string first = File.ReadLines(txtFile.Text).FirstOrDefault() ?? string.Empty;
            string[] fields = first.Split(new[] { txtSeparator.Text }, StringSplitOptions.None);
            // Header names lose surrounding spaces and then any leading or trailing double quotes,
            // so a quoted " Prefix " becomes Prefix; without a header, three fields give 1, 2, 3.
            for (int i = 0; i < fields.Length; i++)
                lstColumns.Items.Add(chkHeader.Checked ? fields[i].Trim().Trim('"') : (i + 1).ToString());
        }

        private void MoveColumn(int step)
        {
            int index = lstColumns.SelectedIndex;
            int target = index + step;
            // No selection, or a move past either end, is ignored: Up on the first item does
            // nothing.
            if (index < 0 || target < 0 || target >= lstColumns.Items.Count)
                return;
            object item = lstColumns.Items[index];
            lstColumns.Items.RemoveAt(index);
            lstColumns.Items.Insert(target, item);
            // Reselects the moved item, so repeated clicks keep moving the same column.
            lstColumns.SelectedIndex = target;
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            // Uses the same checks as ReadColumns; on failure the dialog stays open after the
            // warning.
            if (!File.Exists(txtFile.Text) || txtSeparator.Text.Length == 0)
            {
                MessageBox.Show(this, Translation.GetTranslation("Choose a file and a separator."), Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            Result = DialogResult.OK;
            // Setting the form's DialogResult closes the modal dialog.
            DialogResult = DialogResult.OK;
        }
    }
}
