/*
 * Dialog that copies one operator's program assignments to another inside a DataSet supplied by
 * the caller through Ds. On load it copies the WLOperator_ERPPrograms table and fills both
 * drop-downs from the WLOperators table. The transfer button rewrites the target operator's rows
 * in that copy. After at least one transfer, OK swaps the copy into the DataSet and returns OK;
 * otherwise the DataSet keeps its original table and Cancel is returned.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CommonDTO;
using jalvoTra.Classes;
using WebOrderModel;
using Telerik.WinControls.UI;
using System.ServiceModel;
using Telerik.WinControls;
using System.Net.Mail;
using jalvoTra.Helpers;
using MODEL= global::WinHtmlEditor;
using System.CodeDom;
using WPFDialogs;
using Telerik.WinControls.UI.Docking;

namespace jalvano
{
    public partial class frmWLOperatorProgramsCopyToOperator : RadForm
    {
        /// <summary>
        /// Must be assigned through Ds before the form loads, because Load reads both tables from
        /// it.
        /// </summary>
        private DataSet ds = null;
        /// <summary>
        /// Working copy of the programs table; edits stay here until OK replaces the DataSet's
        /// table with it.
        /// </summary>
        DataTable dt = null;

        /// <summary>
        /// Set by the first transfer that passes the same-operator check and never reset
        /// afterwards.
        /// </summary>
        private bool haschanges = false;

        public DataSet Ds
        {
            get { return ds; }
            set { ds = value; }
        }


        public frmWLOperatorProgramsCopyToOperator()
        {
            InitializeComponent();
            this.Load += frmWLOperatorProgramsProcessManagement_Load;
            this.AcceptButton = btnOk; //To connect the Return Key to the Ok Button
            this.CancelButton = btnCancel; //To connect the Escape Key to the Cancel Button

            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnTransfer.Click += new System.EventHandler(this.btnTransfer_Click);

        }

        private void frmWLOperatorProgramsProcessManagement_Load(object sender, EventArgs e)
        {
            // Working on a copy leaves the caller's table untouched on cancel; the copy keeps the
            // table name, so OK can add it back under the same name.
            dt = ds.Tables["WLOperator_ERPPrograms"].Copy();
            ComboBoxesLoad();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            if (haschanges)
            {
                // The original table is removed first because a DataSet cannot hold two tables
                // with the same name.
                ds.Tables.Remove("WLOperator_ERPPrograms");
                ds.Tables.Add(dt);
                this.DialogResult = DialogResult.OK;
            }
            else
                this.DialogResult = DialogResult.Cancel;
        }

        private void btnTransfer_Click(object sender, EventArgs e)
        {
            // Nothing is copied unless the user answers Yes, and the finally block restores the
            // cursor even if the copy throws.
            if (RadMessageBox.Show("Copy the operator started?", "Copy to Operator", MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    CopyToOperator();
                }
                finally
                {
                    Cursor = System.Windows.Forms.Cursors.Default;
                }
            }
        }


        private void ComboBoxesLoad()
        {
            // Each operator row becomes one item in each list, and both lists start on the first
            // operator, so a transfer is rejected until one selection is changed.
            DataTable dt = ds.Tables["WLOperators"];

            foreach (DataRow row in dt.Rows)
            {
                cmbFromCompany.Items.Add(DataItem(row));
                cmbToCompany.Items.Add(DataItem(row));
            }
            cmbFromCompany.SelectedIndex = 0;
            cmbToCompany.SelectedIndex = 0;
        }

        /// <summary>
        /// Expects Name, ID and Icon columns; the ID value is what CopyToOperator compares and
        /// filters by.
        /// </summary>
        private RadListDataItem DataItem(DataRow row)
        {
            RadListDataItem item = new RadListDataItem();
            item.Text = row["Name"].ToString();
            item.Value = row["ID"];
            item.Image = ToImage(row["Icon"]);
            return item;
        }


        /// <summary>
        /// Returns a 16x16 bitmap made from the stored icon bytes; a DBNull icon is replaced by a
        /// fixed base64 image held in the code.
        /// </summary>
        private Image ToImage(object obj)
        {
            byte[] bytes = null;

            if (obj.Equals(DBNull.Value) || obj == null)
            {
                obj = "iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAAAyElEQVQ4jZWSPQ7CMAyFP6qOjB079BgMPQMH4ABch7FDD8DAATpWiJkZcYIOjGUPy4toK6dJLVmOY+fl+QfAJegD2GNIJrtbUYAv0IVAnHVpxDsxmUkeeZz0SYzBam5mZW0RC+DKv/uXFBBPayA8xgEYdR6BBiiWAD75AxyAWmcH9PJL2R54eZAlQDthd1NyDpx0520vJiaDWjrKnhV7yh4n8WgPSsXf8u/yK/92bQ82MbCkUa3T2oM9sKRQaX4KFYEpbNHZHvwABI9knPpB8LkAAAAASUVORK5CYII=";
                bytes = Convert.FromBase64String(obj.ToString());
            }
            else
            {
                bytes = (Byte[])obj;
            }

            Image newImage;
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(bytes))
            {
                // The stream already holds the bytes from its constructor; this write leaves the
                // position at the end, and Bitmap reads from the current position, so it is set
                // back to the start.
                ms.Write(bytes, 0, bytes.Length);
                ms.Position = 0;
                Bitmap BI = new Bitmap(ms);
                newImage = new Bitmap(BI, new Size(16, 16));
            }
            return newImage;
        }

        private void CopyToOperator()
        {
            // The values are compared with Equals, so boxed ids of the same type and value count
            // as the same operator.
            if (cmbFromCompany.SelectedItem.Value.Equals(cmbToCompany.SelectedItem.Value))
            {
                RadMessageBox.Show("Operators should not be the same!", "ERROR", MessageBoxButtons.OK, RadMessageIcon.Error);
                return;
            }

            haschanges = true;
            object fromOperator = cmbFromCompany.SelectedItem.Value;
            object toOperator = cmbToCompany.SelectedItem.Value;
            // Builds filters such as "WLOperatorID = 5". Select skips rows already marked deleted,
            // and both arrays are taken before any change, so the new rows are not read back.
            DataRow[] rowsFrom = dt.Select("WLOperatorID = " + cmbFromCompany.SelectedItem.Value?.ToString());
            DataRow[] rowsTo = dt.Select("WLOperatorID = " + toOperator?.ToString());

            ///zuerst bestehende Datensätze löchen
            foreach (var rowdelete in rowsTo)
            {
                // Delete marks loaded rows as deleted so the change stays visible in the DataSet,
                // while rows added by an earlier transfer are removed outright.
                rowdelete.Delete();
            }

            ///dann neue hinzufügen
            foreach (DataRow row in rowsFrom)
            {
                // Only WLOperatorID and jalvoTraID are set on the new row; any other columns take
                // their defaults.
                object _jalvoTraID = row["jalvoTraID"];
                DataRow rr = dt.NewRow();
                rr["WLOperatorID"] = toOperator;
                rr["jalvoTraID"] = _jalvoTraID;
                dt.Rows.Add(rr);

            }

            RadMessageBox.Show("Copy operation completed.", "Copy", MessageBoxButtons.OK, RadMessageIcon.Info);
        }
    }
}
