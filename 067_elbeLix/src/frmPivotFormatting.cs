/*
 * Builds a small fixed dialog with one drop-down holding every value of
 * EnumiPivotFormattingItemType. When the dialog is shown, the drop-down is set from the caller's
 * item. OK copies the selection back into item, and the caller reads the result from that object
 * rather than from the dialog. The caller must set item before ShowDialog, because OnShown reads
 * it only once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace elbeLix
{
    /// <summary>
    /// Asks how a pivot column or cell is shown. OK writes the chosen type into item, which the
    /// caller sets before ShowDialog; None asks for the formatting to be removed.
    /// </summary>
    public class frmPivotFormatting : Form
    {
        /// <summary>
        /// Shared with the caller: OK changes this object in place, and nothing else holds the
        /// result.
        /// </summary>
        public iPivotFormattingItem item;

        private readonly ComboBox cmbFormattingType;
        private readonly Button btnOk;
        private readonly Button btnCancel;
        private readonly Label lblFormattingType;

        public frmPivotFormatting()
        {
            this.lblFormattingType = new Label();
            this.cmbFormattingType = new ComboBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();

            this.lblFormattingType.AutoSize = true;
            this.lblFormattingType.Location = new Point(12, 15);
            this.lblFormattingType.Name = "lblFormattingType";
            // Every visible caption goes through IRadMainProvider.Default.GetTrans, so the dialog
            // shows in the user's language.
            this.lblFormattingType.Text = IRadMainProvider.Default.GetTrans("Formatting");

            this.cmbFormattingType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbFormattingType.Location = new Point(100, 12);
            this.cmbFormattingType.Name = "cmbFormattingType";
            this.cmbFormattingType.Size = new Size(170, 21);
            // The drop-down holds the enum values themselves, not strings, so SelectedItem can be
            // cast straight back to the enum in btnOk_Click.
            foreach (EnumiPivotFormattingItemType type in Enum.GetValues(typeof(EnumiPivotFormattingItemType)))
                this.cmbFormattingType.Items.Add(type);

            // DialogResult.OK on the button closes the dialog after the Click handler has run, so
            // item is already updated when ShowDialog returns.
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(114, 48);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.Text = IRadMainProvider.Default.GetTrans("OK");
            this.btnOk.Click += new EventHandler(this.btnOk_Click);

            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(195, 48);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = IRadMainProvider.Default.GetTrans("Cancel");

            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(284, 83);
            this.Controls.Add(this.lblFormattingType);
            this.Controls.Add(this.cmbFormattingType);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPivotFormatting";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = IRadMainProvider.Default.GetTrans("Custom Formatting");
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // This runs at display time rather than in the constructor, because item is set after
            // construction. With no item the list starts on None.
            this.cmbFormattingType.SelectedItem = item != null ? item.FormattingType : EnumiPivotFormattingItemType.None;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Without an item or a selection nothing is written, yet the dialog still closes with
            // OK.
            if (item != null && this.cmbFormattingType.SelectedItem != null)
                item.FormattingType = (EnumiPivotFormattingItemType)this.cmbFormattingType.SelectedItem;
        }
    }
}
