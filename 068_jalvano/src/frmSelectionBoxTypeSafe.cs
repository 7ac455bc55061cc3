/*
 * A generic picker dialog that binds a snapshot list of the given items to a read-only grid. The
 * grid builds its columns from the public properties of the item type. On OK, the bound items of
 * the selected rows are copied into Selected. Only the OK handler fills Selected, and it clears
 * the list first, so Selected stays empty after Cancel.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Translations;

namespace jalvano
{
    /// <summary>
    /// Shows a list of items in a grid, one column per public property, and lets the user pick
    /// items (one or, with multiSelect, several). After OK, Selected holds the picked items.
    /// </summary>
    public class frmSelectionBoxTypeSafe<T> : Form where T : class
    {
        private readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            ReadOnly = true,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells,
        };

        public List<T> Selected { get; } = new List<T>();

        public frmSelectionBoxTypeSafe(IEnumerable<T> items, string title, string message, bool multiSelect)
        {
            Text = Translation.GetTranslation(title);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Width = 700;
            Height = 450;

            grid.MultiSelect = multiSelect;
            // ToList enumerates the items once and gives the grid a list it can bind to. Later
            // changes to the source sequence do not reach the grid.
            grid.DataSource = items.ToList();

            var label = new Label { Text = Translation.GetTranslation(message), Dock = DockStyle.Top, AutoSize = false, Height = 36, Padding = new Padding(6) };
            var ok = new Button { Text = Translation.GetTranslation("OK") };
            var cancel = new Button { Text = Translation.GetTranslation("Cancel"), DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) =>
            {
                Selected.Clear();
                // Rows are sorted by their position in the grid, not by the order the user clicked
                // them. The as-cast and the null filter drop any row whose bound item is not a T.
                Selected.AddRange(grid.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index).Select(r => r.DataBoundItem as T).Where(i => i != null));
                DialogResult = DialogResult.OK;
            };
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom, Height = 36 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);

            // The grid is added first, so the docking pass lays it out last. Its Fill then takes
            // only the space left by the top label and the bottom buttons.
            Controls.Add(grid);
            Controls.Add(label);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
