/*
 * Shows the caller's table of saved items in a list bound through a DataView over that same table.
 * The Shown handler picks the starting row. Delete asks the owner's action and, when it agrees,
 * removes the row from the caller's table, whether or not the user then presses OK. ShowLoadDialog
 * runs the dialog modally and returns the selected DataRowView on OK.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace jalvoTra
{
    /// <summary>
    /// Lets the user pick one of the saved layouts (column Name; the one with Id lastSelectedId
    /// starts chosen) and delete ones through the owner's delete action. Gives the chosen
    /// DataRowView, or null when cancelled.
    /// </summary>
    public class frmLoadDialog : RadForm
    {
        private readonly ListBox lstItems = new ListBox();
        private readonly RadButton btnOK = new RadButton();
        private readonly RadButton btnDelete = new RadButton();
        private readonly RadButton btnCancel = new RadButton();
        /// <summary>
        /// Null when the owner allows no deleting; the Delete button is then disabled, so the click
        /// handler never calls a null action.
        /// </summary>
        private readonly ItemDeleteAction deleteAction;
        private readonly DataTable items;

        private frmLoadDialog(DataTable items, string caption, ItemDeleteAction deleteAction, int? lastSelectedId)
        {
            this.items = items;
            this.deleteAction = deleteAction;
            lstItems.Dock = DockStyle.Fill;
            lstItems.DisplayMember = "Name";
            lstItems.DataSource = new DataView(items);
            // Double-click and OK close with OK only when a row is selected, so an OK result
            // always comes with a selection.
            lstItems.DoubleClick += (s, e) => { if (lstItems.SelectedItem != null) DialogResult = DialogResult.OK; };

            var bottom = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            btnDelete.Text = Translations.Translation.GetTranslation("Delete");
            btnDelete.Location = new System.Drawing.Point(8, 6);
            btnDelete.Size = new System.Drawing.Size(78, 24);
            btnDelete.Enabled = deleteAction != null;
            btnDelete.Click += BtnDelete_Click;
            btnOK.Text = Translations.Translation.GetTranslation("OK");
            btnOK.Location = new System.Drawing.Point(130, 6);
            btnOK.Size = new System.Drawing.Size(78, 24);
            btnOK.Click += (s, e) => { if (lstItems.SelectedItem != null) DialogResult = DialogResult.OK; };
            btnCancel.Text = Translations.Translation.GetTranslation("Cancel");
            btnCancel.Location = new System.Drawing.Point(214, 6);
            btnCancel.Size = new System.Drawing.Size(78, 24);
            btnCancel.DialogResult = DialogResult.Cancel;
            bottom.Controls.AddRange(new Control[] { btnDelete, btnOK, btnCancel });

            Controls.Add(lstItems);
            Controls.Add(bottom);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(300, 300);
            StartPosition = FormStartPosition.CenterParent;
            Text = Translations.Translation.GetTranslation(caption);
            Shown += (s, e) =>
            {
                var view = (DataView)lstItems.DataSource;
                // The index is searched in the DataView's order, which is the order the list
                // shows, skipping rows whose Id is null. For example, with lastSelectedId 7 and
                // rows with Id 3, 7 and 9, the second row is chosen.
                int index = lastSelectedId.HasValue && items.Columns.Contains("Id")
                    ? view.Cast<DataRowView>().ToList().FindIndex(r => !r.Row.IsNull("Id") && Convert.ToInt32(r["Id"]) == lastSelectedId.Value)
                    : -1;
                // No match, or no Id column, falls back to the first row; an empty table leaves
                // nothing selected.
                lstItems.SelectedIndex = index >= 0 ? index : (view.Count > 0 ? 0 : -1);
            };
        }

        private void BtnDelete_Click(object sender, EventArgs e)
        {
            // The row is removed only when the delete action returns true; removing it from the
            // table also drops it from the bound view and the list.
            if (lstItems.SelectedItem is DataRowView row && deleteAction(row))
            {
                items.Rows.Remove(row.Row);
            }
        }

        public static object ShowLoadDialog(DataTable items, string caption, IWin32Window owner, ItemDeleteAction deleteAction, int? lastSelectedId)
        {
            using (var frm = new frmLoadDialog(items, caption, deleteAction, lastSelectedId))
            {
                return frm.ShowDialog(owner) == DialogResult.OK ? frm.lstItems.SelectedItem : null;
            }
        }
    }
}
