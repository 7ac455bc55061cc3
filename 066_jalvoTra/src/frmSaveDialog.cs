/*
 * Shows the saved names next to a name box and reports whether the typed name matches one of them.
 * ShowSaveDialog builds the form over a DataView of the given table, shows it modally and returns
 * the result object that BtnOK_Click fills. The form is disposed on return, but the result object
 * is returned to the caller. Picking a list entry copies its Name into the box, and a double-click
 * confirms it at once.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using elbeLix;
using Telerik.WinControls.UI;

namespace jalvoTra
{
    /// <summary>
    /// Asks for the name a layout is saved under. The saved ones are listed (column Name); choosing
    /// one and keeping its name overwrites it (AsNewItem false, Value its DataRowView), any other
    /// name saves a new one (AsNewItem true, Value the name).
    /// </summary>
    public class frmSaveDialog : RadForm
    {
        private readonly ListBox lstItems = new ListBox();
        private readonly RadTextBox txtName = new RadTextBox();
        private readonly RadButton btnOK = new RadButton();
        private readonly RadButton btnCancel = new RadButton();
        private readonly SaveDialogResult result = new SaveDialogResult();

        private frmSaveDialog(DataTable items, string caption, string defaultName)
        {
            lstItems.Dock = DockStyle.Fill;
            lstItems.DisplayMember = "Name";
            lstItems.DataSource = new DataView(items);
            lstItems.SelectedIndexChanged += (s, e) =>
            {
                if (lstItems.SelectedItem is DataRowView row)
                    txtName.Text = row["Name"].ToString();
            };
            lstItems.DoubleClick += (s, e) => BtnOK_Click(s, e);

            var bottom = new Panel { Dock = DockStyle.Bottom, Height = 64 };
            txtName.Location = new System.Drawing.Point(8, 8);
            txtName.Size = new System.Drawing.Size(284, 20);
            btnOK.Text = Translations.Translation.GetTranslation("OK");
            btnOK.Location = new System.Drawing.Point(130, 34);
            btnOK.Size = new System.Drawing.Size(78, 24);
            btnOK.Click += BtnOK_Click;
            btnCancel.Text = Translations.Translation.GetTranslation("Cancel");
            btnCancel.Location = new System.Drawing.Point(214, 34);
            btnCancel.Size = new System.Drawing.Size(78, 24);
            btnCancel.DialogResult = DialogResult.Cancel;
            bottom.Controls.AddRange(new Control[] { txtName, btnOK, btnCancel });

            Controls.Add(lstItems);
            Controls.Add(bottom);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(300, 300);
            StartPosition = FormStartPosition.CenterParent;
            Text = Translations.Translation.GetTranslation(caption);
            Shown += (s, e) =>
            {
                // This runs once the form is up, clearing whatever row the bound list holds as
                // selected, so no row looks picked and the box starts with the default name. A
                // null default gives an empty box.
                lstItems.ClearSelected();
                txtName.Text = defaultName ?? string.Empty;
                txtName.Focus();
            };
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            string name = txtName.Text.Trim();
            // An empty or blank name does nothing and leaves the dialog open.
            if (name.Length == 0)
                return;
            // The match ignores case under the current culture and takes the first hit. For
            // example, typing "report" when "Report" is saved overwrites "Report".
            DataRowView existing = ((DataView)lstItems.DataSource).Cast<DataRowView>()
                .FirstOrDefault(r => string.Equals(r["Name"].ToString(), name, StringComparison.CurrentCultureIgnoreCase));
            result.AsNewItem = existing == null;
            result.Value = existing != null ? (object)existing : name;
            // OKPressed is set only here. After Cancel, the result is returned as it was
            // constructed.
            result.OKPressed = true;
            DialogResult = DialogResult.OK;
        }

        public static SaveDialogResult ShowSaveDialog(DataTable items, string caption, IWin32Window owner, string defaultName)
        {
            using (var frm = new frmSaveDialog(items, caption, defaultName))
            {
                frm.ShowDialog(owner);
                return frm.result;
            }
        }
    }
}
