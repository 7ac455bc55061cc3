/*
 * Builds a fixed, auto-sized About dialog as a two-column table. The values come from the
 * application, the assembly and Helper's static settings. AddRow appends one translated label and
 * its value per row, and a single OK button closes the dialog.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Translations;

namespace jalvoTra
{
    /// <summary>
    /// The About box: the program's name and version, the system and the user signed in, and the
    /// identity server used.
    /// </summary>
    public class FrmAbout : Form
    {
        public FrmAbout()
        {
            Text = Translation.GetTranslation("About");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            // GetEntryAssembly returns null when called from unmanaged code, and the executing
            // assembly is used in that case.
            var assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(12), Dock = DockStyle.Fill };
            AddRow(layout, "Program", Application.ProductName);
            AddRow(layout, "Version", assembly.GetName().Version?.ToString());
            AddRow(layout, "System", Helper.SystemName);
            // The user name is blank when there is no login result or no user login.
            AddRow(layout, "User", Helper.loginResult?.UserLogin?.Name);
            AddRow(layout, "Identity server", Helper.IdentityURL);

            var ok = new Button { Text = Translation.GetTranslation("OK"), DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right };
            layout.Controls.Add(ok, 1, layout.RowCount);
            Controls.Add(layout);
            AcceptButton = ok;
            // OK serves as both the Enter and the Escape button.
            CancelButton = ok;
        }

        private static void AddRow(TableLayoutPanel layout, string label, string value)
        {
            int row = layout.RowCount++;
            layout.Controls.Add(new Label { Text = Translation.GetTranslation(label) + ":", AutoSize = true }, 0, row);
            // A null value shows as an empty label, so the row is still drawn.
            layout.Controls.Add(new Label { Text = value ?? string.Empty, AutoSize = true }, 1, row);
        }
    }
}
