/*
 * Lists the delivery notes handed in by the caller in a read-only, single-row-select grid. OK or a
 * double-click on a data row goes through Accept, which turns the selected row back into its
 * DeliveryNoteDTO and records its Id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Translations;
using Warehouse.Contracts.DTO;

namespace jalvano
{
    /// <summary>
    /// Lets the user pick one of an order's delivery notes. The caller sets deliveryNotes before
    /// showing the dialog and reads SelectedID (0 when none) after OK.
    /// </summary>
    public class frmDeliveryNote : Form
    {
        private readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            ReadOnly = true,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            MultiSelect = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells,
        };

        public List<DeliveryNoteDTO> deliveryNotes = new List<DeliveryNoteDTO>();
        public int SelectedID { get; private set; }

        public frmDeliveryNote()
        {
            Text = Translation.GetTranslation("Select delivery note");
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Width = 600;
            Height = 350;

            var ok = new Button { Text = Translation.GetTranslation("OK") };
            var cancel = new Button { Text = Translation.GetTranslation("Cancel"), DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) => Accept();
            // RowIndex is -1 for the column header, so a double-click there does not accept.
            grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) Accept(); };
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom, Height = 36 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);

            Controls.Add(grid);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            // Bound on Load because the caller fills deliveryNotes after construction. A null list
            // shows an empty grid, and ToList hands the grid a copy.
            Load += (s, e) => grid.DataSource = (deliveryNotes ?? new List<DeliveryNoteDTO>()).ToList();
        }

        private void Accept()
        {
            // Each row's DataBoundItem is the DTO it was bound from. With no selected row, note
            // stays null and SelectedID becomes 0.
            var note = grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.DataBoundItem as DeliveryNoteDTO).FirstOrDefault(n => n != null);
            SelectedID = note?.Id ?? 0;
            // Setting DialogResult closes the modal dialog; the OK button has no DialogResult of
            // its own, so this is what closes it.
            DialogResult = DialogResult.OK;
        }
    }
}
