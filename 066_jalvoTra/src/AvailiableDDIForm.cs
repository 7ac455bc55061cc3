/*
 * Modal picker that shows a table of DDIs in a read-only grid and hands back the row the user
 * chooses. The caller passes the table and the names of columns to hide; on Load the grid is
 * bound, those columns are hidden, the click and key handlers are attached, and the form is
 * translated. A click on a data row, or Return with exactly one cell selected, stores that row in
 * selectedDDI and sets DialogResult to OK, which closes the modal form; the caller reads
 * selectedDDI afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace jalvoTra
{
    public class AvailiableDDIForm : Telerik.WinControls.UI.RadForm
    {
        readonly DataTable availiableDDIs;
        readonly List<string> hiddenColumns;

        public AvailiableDDIForm(DataTable availiableDDIs, List<string> hiddenColumns)
        {
            InitializeComponent();

            this.availiableDDIs = availiableDDIs;
            this.hiddenColumns = hiddenColumns;
        }


        internal DataGridViewRow selectedDDI;

        internal DataGridView dgv1;

        private System.ComponentModel.IContainer components = null;

        private void frmSelectionBox_Load(object sender, EventArgs e)
        {
            dgv1.DataSource = availiableDDIs;

            foreach (var item in hiddenColumns)
            {
                // The indexer finds columns by name, so each entry must name a column of the bound
                // table.
                dgv1.Columns[item].Visible = false;
            }

            dgv1.CellClick += dgv1_CellClick;
            dgv1.PreviewKeyDown += dgv1_PreviewKeyDown;

            TranslationsWinForm.FormTranslations.TranslateForm(this);
        }

        private void dgv1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Return with several cells selected is not treated as a choice.
                if (dgv1.SelectedCells.Count == 1)
                {
                    selectedDDI = dgv1.SelectedCells[0].OwningRow;
                    if (selectedDDI != null)
                    {
                        this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    }
                }
            }
        }

        private void dgv1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the column header report RowIndex -1 and are ignored.
            if (e.RowIndex <= -1)
                return;

            selectedDDI = dgv1.Rows[e.RowIndex];
            if (selectedDDI != null)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AvailiableDDIForm));
            this.dgv1 = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dgv1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // dgv1
            // 
            this.dgv1.AllowUserToAddRows = false;
            this.dgv1.AllowUserToDeleteRows = false;
            this.dgv1.AllowUserToOrderColumns = true;
            this.dgv1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv1.Location = new System.Drawing.Point(0, 0);
            this.dgv1.Name = "dgv1";
            this.dgv1.ReadOnly = true;
            this.dgv1.Size = new System.Drawing.Size(522, 326);
            this.dgv1.TabIndex = 1;
            // 
            // frmSelectionBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(522, 326);
            this.Controls.Add(this.dgv1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmSelectionBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Vælg DDI";
            this.Load += new System.EventHandler(this.frmSelectionBox_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgv1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
