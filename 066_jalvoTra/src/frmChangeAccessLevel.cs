/*
 * A one-row dialog that binds every access level to a combo on Load and writes the chosen id into
 * selectedvalue on OK. Because binding waits for Load, a value the caller sets between
 * construction and ShowDialog is still used for the preselection.
 */
using System.Linq;
using System.Windows.Forms;
using Translations;

namespace jalvoTra
{
    /// <summary>
    /// Picks one access level from the AccessLevels table. selectedvalue is the level id: the caller
    /// sets it to preselect and reads it back after OK.
    /// </summary>
    public class frmChangeAccessLevel : Form
    {
        private readonly ComboBox cmbLevel = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 240 };

        /// <summary>
        /// Left unchanged on Cancel, so after Cancel it still holds the caller's preselection.
        /// </summary>
        public int selectedvalue;

        public frmChangeAccessLevel()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(10) };
            layout.Controls.Add(new Label { Text = Translation.GetTranslation("Access level"), AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            layout.Controls.Add(cmbLevel, 1, 0);

            var ok = new Button { Text = Translation.GetTranslation("OK") };
            var cancel = new Button { Text = Translation.GetTranslation("Cancel"), DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) =>
            {
                // With no level selected, OK does nothing and the dialog stays open.
                if (cmbLevel.SelectedValue == null) return;
                // The combo's ValueMember is ID, so SelectedValue holds the level id, which is
                // unboxed here.
                selectedvalue = (int)cmbLevel.SelectedValue;
                DialogResult = DialogResult.OK;
            };
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            layout.Controls.Add(buttons, 0, 1);
            layout.SetColumnSpan(buttons, 2);

            Controls.Add(layout);
            AcceptButton = ok;
            CancelButton = cancel;
            Load += (s, e) =>
            {
                cmbLevel.DisplayMember = nameof(UserAccessLevel.Name);
                cmbLevel.ValueMember = nameof(UserAccessLevel.ID);
                // ToList gives the combo its own list of the levels.
                cmbLevel.DataSource = UserAccessLevel.AllAccessLevels.ToList();
                // An id that matches no level is not applied, so the combo keeps the binding's own
                // selection.
                if (UserAccessLevel.FindById(selectedvalue) != null)
                {
                    cmbLevel.SelectedValue = selectedvalue;
                }
            };
        }
    }
}
