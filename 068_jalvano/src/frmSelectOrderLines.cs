/*
 * Shows a copy of a caller's order lines so the user can tick which lines to reverse and lower
 * their quantities, then writes only the ticked lines back into the caller's DataSet. The
 * constructor copies the "Orderlines" rows into a private table bound to the grid, adds a boolean
 * "isReverse" flag column, and locks every editable-looking column except quantity and the flag.
 * Quantity edits are checked against the first quantity seen for each line and rescale
 * fixed-amount discounts in proportion. Until OK succeeds, every edit stays in the private table,
 * so Cancel leaves the caller's data as it was.
 */
using jalvoTra;
using elbeLix;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace jalvano
{
    public partial class frmSelectOrderLines : RadForm
    {
        /// <summary>
        /// Read by the caller after an OK result; by then its order-lines table holds only the
        /// lines chosen for reversal.
        /// </summary>
        public DataSet _dsOrderLines;
        /// <summary>
        /// Working copy bound to the grid: same schema as the caller's table plus "isReverse", so
        /// edits never reach the caller's rows before OK.
        /// </summary>
        private DataTable dtOrderLines;
        /// <summary>
        /// Product list for the ProductID lookup combo.
        /// </summary>
        private DataTable dtProducts;
        /// <summary>
        /// Quantity of each order line (keyed by its Id) when the user first edited it; it caps
        /// later edits so repeated changes cannot climb above the ordered amount.
        /// </summary>
        private Dictionary<int, double> originalValues;
        public frmSelectOrderLines(DataSet dsOrderLines)
        {
            InitializeComponent();
            _dsOrderLines = dsOrderLines;
            // BindData must run first: FormattingDataGridView looks up grid columns, "isReverse"
            // among them, that exist only once the table is bound and the column added.
            BindData();
            FormattingDataGridView();
            originalValues = new Dictionary<int, double>();

        }

        private void frmSelectOrderLines_Load(object sender, EventArgs e)
        {
            TranslationsWinForm.FormTranslations.TranslateForm(this);
            this.Text = Translations.Translation.GetTranslation(this.Text);
            // Sizing runs on Load, after the constructor has filled the grid, so the fit is based
            // on the real cell contents.
            Helper.AutoResizeGrid (gwOrderLines.MasterTemplate, null, -1);
            gwOrderLines.BestFitColumns(Telerik.WinControls.UI.BestFitColumnMode.AllCells);
            this.TopMost = true;
        }

        private void chkReverseAll_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            // Checked ticks every row and Unchecked clears every row; an indeterminate state
            // changes nothing.
            if (chkReverseAll.CheckState == System.Windows.Forms.CheckState.Checked)
            {
                foreach (GridViewRowInfo row in gwOrderLines.Rows)
                {
                    row.Cells["isReverse"].Value = true;
                }
            }
            if (chkReverseAll.CheckState == System.Windows.Forms.CheckState.Unchecked)
            {
                foreach (GridViewRowInfo row in gwOrderLines.Rows)
                {
                    row.Cells["isReverse"].Value = false;
                }
            }
        }

        private void BindData()
        {
            // Clone copies the schema only; the rows are imported further down, after the flag
            // column exists.
            dtOrderLines = _dsOrderLines.Tables["Orderlines"].Clone();
            dtProducts = _dsOrderLines.Tables["Products"].Copy();
            gwOrderLines.DataSource = dtOrderLines;
            Helper.MakeCombo(gwOrderLines, dtProducts, "ProductID", "ID", "Name", null, null);
            if (!dtOrderLines.Columns.Contains("isReverse"))
            {
                // DefaultValue false gives each imported row a false flag instead of DBNull, which
                // the OK handler's direct (bool) casts rely on.
                DataColumn dc = dtOrderLines.Columns.Add("isReverse", typeof(bool));
                dc.DefaultValue = false;
            }
            if (_dsOrderLines != null)
            {
                foreach (DataRow dr in _dsOrderLines.Tables["Orderlines"].Rows)
                {
                    // ImportRow copies values and row state into the working table, leaving the
                    // caller's rows unchanged.
                    dtOrderLines.ImportRow(dr);
                }
            }
        }
        private void FormattingDataGridView()
        {
            try
            {
                // Places the flag column one index before ProductID. For example, with "isReverse"
                // last and ProductID at index 3, the flag moves to index 2 and ProductID shifts to
                // 4.
                gwOrderLines.Columns.Move(gwOrderLines.Columns.IndexOf(gwOrderLines.Columns["isReverse"]), gwOrderLines.Columns.IndexOf(gwOrderLines.Columns["ProductID"]) - 1);

                gwOrderLines.Columns["DB"].IsVisible = false;
                gwOrderLines.Columns["DBSalesman"].IsVisible = false;
                gwOrderLines.Columns["DBCoSalesman"].IsVisible = false;
                gwOrderLines.Columns["Id"].IsVisible = false;
                // The first missing column name throws, and every step after it in this block is
                // skipped; the exception is only logged at debug level.
                Helper.HideDefaultColumns(gwOrderLines.MasterTemplate, null, null, new string[] { "OrderID", "Lastedit", "LastEditUser" }, null);

                // Quantity and "isReverse" are not made read-only here, so they remain the columns
                // the user can edit.
                gwOrderLines.Columns["MonthlyFeeDiscount"].ReadOnly = true;
                gwOrderLines.Columns["isPercentageMonthlyFeeDiscount"].ReadOnly = true;
                gwOrderLines.Columns["Description"].ReadOnly = true;
                gwOrderLines.Columns["Discount"].ReadOnly = true;
                gwOrderLines.Columns["MonthlyFee"].ReadOnly = true;
                gwOrderLines.Columns["ProductID"].ReadOnly = true;
                gwOrderLines.Columns["isPercentageDiscount"].ReadOnly = true;
                gwOrderLines.Columns["isPercentageMonthlyFeeDiscount"].ReadOnly = true;
                gwOrderLines.Columns["Comment"].ReadOnly = true;
                gwOrderLines.Columns["Price"].ReadOnly = true;
                gwOrderLines.Columns["DeliveryNotePrinted"].ReadOnly = true;
            }
            catch (Exception ex)
            {
                Logger.Log.Debug(ex, ex.Message);
            }
        }
        private void gwOrderLines_CellValidating(object sender, CellValidatingEventArgs e)
        {
            // A negative row index is not a data row, so it is skipped.
            if (e.RowIndex < 0)
                return;
            if (gwOrderLines.Columns[e.ColumnIndex].FieldName == "Quantity" )
            {
                int OrderlineId = (int)gwOrderLines.Rows[e.RowIndex].Cells["Id"].Value;
                double quantity = 0;
                double.TryParse(Convert.ToString(e.Value), out quantity);

                double originalQuantity = 0;
                // Only the first edit of a line records its quantity. Lowering 5 to 3 and then
                // trying 4 still checks against 5, not 3.
                if (!originalValues.ContainsKey(OrderlineId))
                {
                    if (double.TryParse(e.OldValue.ToString(), out originalQuantity))
                    {
                        originalValues.Add(OrderlineId, originalQuantity);
                    }
                }

                if (!originalValues.TryGetValue(OrderlineId, out originalQuantity))
                {
                    originalQuantity = (double)e.OldValue;
                }

                try
                {
                    // A non-numeric entry fails both this check and the next, so the user sees two
                    // messages; setting e.Cancel keeps the cell in edit mode with the bad value
                    // rejected.
                    if (!double.TryParse(Convert.ToString(e.Value), out quantity) || quantity < 1)
                    {
                        DialogResult dialogResult = RadMessageBox.Show(Translations.Translation.GetTranslation("Cannot be less than One!"), this.Text, MessageBoxButtons.OK, RadMessageIcon.Error);
                        e.Cancel = true;
                    }
                    if (!double.TryParse(Convert.ToString(e.Value), out quantity) || quantity > originalQuantity)
                    {
                        DialogResult dialogResult = RadMessageBox.Show(Translations.Translation.GetTranslation("Cannot be bigger than Ordered quantity!"), this.Text, MessageBoxButtons.OK, RadMessageIcon.Error);
                        e.Cancel = true;
                    }
                    if (e.Cancel)
                        return;
                    double oldQuantity;
                    // Discounts are scaled from the cell's previous value; when that is missing or
                    // not positive, the first recorded quantity is used instead, which avoids
                    // dividing by zero.
                    if (!double.TryParse(Convert.ToString(e.OldValue), out oldQuantity) || oldQuantity <= 0)
                        oldQuantity = originalQuantity;
                    bool isPercentageDiscount;
                    bool.TryParse(gwOrderLines.Rows[e.RowIndex].Cells["isPercentageDiscount"].Value.ToString(), out isPercentageDiscount);
                    // A percentage discount does not depend on quantity, so only fixed amounts are
                    // rescaled.
                    if (!isPercentageDiscount)
                    {
                        double discount = 0;
                        double.TryParse(gwOrderLines.Rows[e.RowIndex].Cells["Discount"].Value.ToString(), out discount);
                        if (discount > 0)
                        {
                            // Example: discount 30 on 3 units, new quantity 2 gives 30 / 3 * 2 =
                            // 20; a later change from 2 to 1 then gives 20 / 2 * 1 = 10.
                            double newDiscount = (discount / oldQuantity) * quantity;
                            gwOrderLines.Rows[e.RowIndex].Cells["Discount"].Value = newDiscount;
                        }
                    }
                    bool isPercentageMonthlyFeeDiscount;
                    bool.TryParse(gwOrderLines.Rows[e.RowIndex].Cells["isPercentageMonthlyFeeDiscount"].Value.ToString(), out isPercentageMonthlyFeeDiscount);
                    if (!isPercentageMonthlyFeeDiscount)
                    {
                        double MonthlyFeeDiscount = 0;
                        double.TryParse(gwOrderLines.Rows[e.RowIndex].Cells["MonthlyFeeDiscount"].Value.ToString(), out MonthlyFeeDiscount);
                        if (MonthlyFeeDiscount > 0)
                        {
                            // Same proportional rescaling as the line discount, applied to the
                            // fixed monthly fee discount.
                            double newMonthlyFeeDiscount = (MonthlyFeeDiscount / oldQuantity) * quantity;
                            gwOrderLines.Rows[e.RowIndex].Cells["MonthlyFeeDiscount"].Value = newMonthlyFeeDiscount;
                        }
                    }

                }
                catch (Exception ex)
                {
                    Helper.ShowException(ex);
                }
            }
        }

        private void btnReverseOrderOk_Click(object sender, EventArgs e)
        {
            // An empty selection leaves the caller's table untouched while the dialog stays open.
            if (!dtOrderLines.Rows.Cast<DataRow>().Any(r => (bool)r["isReverse"]))
            {
                RadMessageBox.Show(Translations.Translation.GetTranslation("Please Select atleast one product to reverse"), this.Text, MessageBoxButtons.OK, RadMessageIcon.Error);
                return;
            }
            // Emptying the caller's table and re-importing only the ticked rows hands back the
            // edited quantities and rescaled discounts for exactly the chosen lines.
            _dsOrderLines.Tables["Orderlines"].Clear();
            foreach (DataRow dr in dtOrderLines.Rows)
            {
                if ((bool)dr["isReverse"])
                {
                    _dsOrderLines.Tables["OrderLines"].ImportRow(dr);
                }
            }
            foreach (DataRow dr in _dsOrderLines.Tables["OrderLines"].Rows)
            {
                // Reversed lines go back with no delivery-note-printed value.
                dr["DeliveryNotePrinted"] = DBNull.Value;
            }
                if (_dsOrderLines.Tables["OrderLines"].Rows.Count == 0)
            {
                DialogResult dialogResult = RadMessageBox.Show(Translations.Translation.GetTranslation("Please Select atleast one product to reverse"), this.Text, MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            else
            {
                // Setting DialogResult closes a modal dialog and returns OK to the caller.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            
        }

        private void btnReverseOrderCancel_Click(object sender, EventArgs e)
        {
            // Only the private copy was ever edited, so cancelling leaves the caller's DataSet as
            // it was.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
    }
}
