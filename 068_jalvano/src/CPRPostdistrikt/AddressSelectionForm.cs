/*
 * Shows a read-only grid of candidate addresses as a modal picker and records the one the user
 * chooses. The constructor copies the given list into a binding list. On Load that list is bound
 * to the grid, the named columns are hidden, click and Enter handlers are attached and the form is
 * translated. Either handler stores the row's bound address in selectedAddress and sets
 * DialogResult to OK, which closes the modal dialog so the caller can read the field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using IContainer = System.ComponentModel.IContainer;
using System.Drawing;
using System.Windows.Forms;
using ErpService.Contracts.DTO;
using Telerik.WinControls.UI;

namespace jalvano.CPRPostdistrikt
{
    public class AddressSelectionForm : RadForm
    {
        /// <summary>
        /// Grid column names to hide. Each is looked up by name in the Load handler, so each must
        /// match a property of the bound address type.
        /// </summary>
        private readonly List<string> hiddenColumns;
        internal AddressDTO selectedAddress;
        internal DataGridView dgv1;
        readonly BindingList<AddressDTO> addresses = new BindingList<AddressDTO>();
        private IContainer components = null;

        public AddressSelectionForm(List<AddressDTO> addresses, List<string> hiddenColumns)
        {
            InitializeComponent();
            addresses.ForEach(x => this.addresses.Add(x));
            this.hiddenColumns = hiddenColumns;
        }

        private void frmSelectionBox_Load(object sender, EventArgs e)
        {
            dgv1.DataSource = addresses;
            foreach (var k in hiddenColumns)
            {
                dgv1.Columns[k].Visible = false;
            }
            dgv1.CellClick += new DataGridViewCellEventHandler(dgv1_CellClick);
            dgv1.PreviewKeyDown += new PreviewKeyDownEventHandler(dgv1_PreviewKeyDown);

            TranslationsWinForm.FormTranslations.TranslateForm(this);
        }

        /// <summary>
        /// //adding the logic for enter click
        /// </summary>
        private void dgv1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {          
            // Enter picks a row only when exactly one cell is selected. With several cells or none
            // selected, nothing is chosen and the dialog stays open.
            if(e.KeyCode == Keys.Return)
            {
                if (dgv1.SelectedCells.Count == 1)
                {
                    selectedAddress = dgv1.SelectedCells[0].OwningRow.DataBoundItem as AddressDTO;
                    if (selectedAddress != null)
                    {
                        this.DialogResult = DialogResult.OK;
                    }  
                }
            }
        }

        private void dgv1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A click on the column header gives row index -1 and is ignored.
            if (e.RowIndex <= -1) { return; }
            selectedAddress = dgv1.Rows[e.RowIndex].DataBoundItem as AddressDTO;
            if(selectedAddress != null)
            {
                this.DialogResult = DialogResult.OK;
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AddressSelectionForm));
            this.dgv1 = new DataGridView();
            ((ISupportInitialize)(this.dgv1)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // dgv1
            // 
            this.dgv1.AllowUserToAddRows = false;
            this.dgv1.AllowUserToDeleteRows = false;
            this.dgv1.AllowUserToOrderColumns = true;
            this.dgv1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv1.Dock = DockStyle.Fill;
            this.dgv1.Location = new Point(0, 0);
            this.dgv1.Name = "dgv1";
            this.dgv1.ReadOnly = true;
            this.dgv1.Size = new Size(522, 326);
            this.dgv1.TabIndex = 1;
            // 
            // frmSelectionBox
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(522, 326);
            this.Controls.Add(this.dgv1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmSelectionBox";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Vælg by";
            this.Load += new EventHandler(this.frmSelectionBox_Load);
            ((ISupportInitialize)(this.dgv1)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
