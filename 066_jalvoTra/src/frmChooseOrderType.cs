/*
 * Modal dialog that lets the user pick one entry from a drop-down bound to Id and Name. The
 * entries come either from dtOrderTypes, which a caller sets before showing the form, or from the
 * NamedValue array that ShowOptionsCombo passes in. The Load handler binds the source and
 * preselects an entry. OK then stores the choice in selectedvalue and selectedRow for the table
 * source, or in selectedNamedValue for the array source, before closing with DialogResult.OK.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using TranslationsWinForm;

namespace jalvoTra
{
    public partial class frmChooseOrderType : RadForm
    {
        public DataTable dtOrderTypes;
        public int selectedvalue;
        public DataRow selectedRow = null;
        private NamedValue selectedNamedValue = null;
        private string caption;
        private string label;
        NamedValue[] values;

        public frmChooseOrderType()
        {
            InitializeComponent();
        }
        public Label MessageLabel
        {
            get { return this.label1; }
        }
        /// <summary>
        /// Returns the chosen NamedValue, or null when the dialog closes any other way than OK.
        /// </summary>
        public static NamedValue ShowOptionsCombo(string caption, string label, int selectedvalue, params NamedValue[] values)
        {
            frmChooseOrderType frm = new frmChooseOrderType();
            frm.caption = caption;
            frm.label = label;
            frm.selectedvalue = selectedvalue;
            frm.values = values;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                return frm.selectedNamedValue;
            }
            else
                return null;
        }

        private void frmChooseOrderType_Load(object sender, EventArgs e)
        {
            this.radDropDownList1.ValueMember = "Id";
            this.radDropDownList1.DisplayMember = "Name";
            if (dtOrderTypes != null)
            {
                this.radDropDownList1.DataSource = dtOrderTypes;
                if (dtOrderTypes.Rows.Count > 0)
                {
                    // With table rows present, the first row's ID replaces whatever selectedvalue
                    // the caller set, so row 0 is always preselected.
                    selectedvalue = Helper.GetInt(dtOrderTypes.Rows[0], "ID");
                }
                if (selectedvalue >= 0)
                    this.radDropDownList1.SelectedValue = selectedvalue;
            }
            else
            {
                // A negative selectedvalue falls back to the first entry, e.g. -1 selects index 0.
                this.radDropDownList1.DataSource = values;
                if (selectedvalue >= 0)
                    this.radDropDownList1.SelectedValue = selectedvalue;
                else
                    this.radDropDownList1.SelectedIndex = 0;
            }
            // The label text is replaced only together with a non-blank caption.
            if (!string.IsNullOrWhiteSpace(caption))
            {
                this.Text = caption;
                label1.Text = label;
            }
            FormTranslations.TranslateForm(this);
        }

        private void OK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // With nothing selected, OK leaves the dialog open.
            if (radDropDownList1.SelectedItem == null)
                return;
            if (values == null)
            {
                // The table path casts the selected value straight to int and reads the row
                // through DataRowView, the item type a bound DataTable supplies.
                selectedvalue = (int)radDropDownList1.SelectedValue;
                selectedRow = ((DataRowView)radDropDownList1.SelectedItem.DataBoundItem).Row;
            }
            else
                selectedNamedValue = radDropDownList1.SelectedItem.DataBoundItem as NamedValue;

            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Selecting all the text lets typing replace it, working with the SuggestAppend
        /// autocomplete.
        /// </summary>
        private void frmChooseOrderType_Shown(object sender, EventArgs e)
        {
            this.radDropDownList1.SelectAllText();
        }
    }
}
