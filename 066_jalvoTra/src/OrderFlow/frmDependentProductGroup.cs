/*
 * Dialog for choosing which product groups depend on one product group task. On load it lists
 * every product group of the operator and checks those in the repository's working copy. Save
 * hands the checked groups to the repository and sets the dialog result from its answer. The
 * repository must have been built with a task id, since loading reads its working copy.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace jalvoTra.OrderFlow
{
    public class frmDependentProductGroup : RadForm
    {
        private System.Windows.Forms.CheckedListBox chkListBoxProductGroups;
        private System.Windows.Forms.Panel panel1;
        private Telerik.WinControls.UI.RadButton btnSave;
        private Telerik.WinControls.UI.RadButton btnCancel;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Supplied by the caller, which decides whether changes go to the database or the local
        /// file.
        /// </summary>
        OrderFlowConditionRepository _orderFlowRepository = null;

        public frmDependentProductGroup(OrderFlowConditionRepository orderFlowRepository)
        {
            InitializeComponent();
            _orderFlowRepository = orderFlowRepository;
        }

        private void frmDependentProductGroup_Load(object sender, EventArgs e)
        {
            BindSelectedProductGroups();
        }

        private void BindSelectedProductGroups()
        {
            // The list box is sorted, so items are placed by Name rather than in query order;
            // checks are therefore set through `IndexOf` after all items are added.
            var productGroups = ProdcutGroupRepository.ProductGroups;
            foreach (var v in productGroups)
                chkListBoxProductGroups.Items.Add(v);

            // Get the selected product groups 
            foreach (var productGroupId in _orderFlowRepository.SelectedProductGroupIds)
            {
                // `SingleOrDefault` expects product group Ids to be unique; groups in the working
                // copy that are no longer listed are skipped.
                var selectedProductGroup = chkListBoxProductGroups.Items.Cast<ProductGroup>()
                                                .Where(x => x.Id == productGroupId)
                                                .SingleOrDefault() as ProductGroup;
                if (selectedProductGroup != null)
                {
                    int index = chkListBoxProductGroups.Items.IndexOf(selectedProductGroup);
                    chkListBoxProductGroups.SetItemChecked(index, true);
                }
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // A false result, meaning nothing changed or the local save was cancelled, also closes
            // the dialog with Cancel.
            if (_orderFlowRepository.SaveChanges(chkListBoxProductGroups.CheckedItems.Cast<ProductGroup>().ToList()))
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            else
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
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
            this.chkListBoxProductGroups = new System.Windows.Forms.CheckedListBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnCancel = new Telerik.WinControls.UI.RadButton();
            this.btnSave = new Telerik.WinControls.UI.RadButton();
            this.radGroupBox1 = new Telerik.WinControls.UI.RadGroupBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).BeginInit();
            this.radGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // chkListBoxProductGroups
            // 
            this.chkListBoxProductGroups.CheckOnClick = true;
            this.chkListBoxProductGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkListBoxProductGroups.FormattingEnabled = true;
            this.chkListBoxProductGroups.Location = new System.Drawing.Point(2, 18);
            this.chkListBoxProductGroups.MultiColumn = true;
            this.chkListBoxProductGroups.Name = "chkListBoxProductGroups";
            this.chkListBoxProductGroups.Size = new System.Drawing.Size(473, 431);
            this.chkListBoxProductGroups.Sorted = true;
            this.chkListBoxProductGroups.TabIndex = 14;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnSave);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 451);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(477, 36);
            this.panel1.TabIndex = 15;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(403, 6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(66, 24);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(329, 6);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(66, 24);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // radGroupBox1
            // 
            this.radGroupBox1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBox1.Controls.Add(this.chkListBoxProductGroups);
            this.radGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radGroupBox1.GroupBoxStyle = Telerik.WinControls.UI.RadGroupBoxStyle.Office;
            this.radGroupBox1.HeaderText = "Dependent Product Group";
            this.radGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.radGroupBox1.Name = "radGroupBox1";
            this.radGroupBox1.Size = new System.Drawing.Size(477, 451);
            this.radGroupBox1.TabIndex = 16;
            this.radGroupBox1.Text = "Dependent Product Group";
            // 
            // frmDependentProductGroup
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(477, 487);
            this.Controls.Add(this.radGroupBox1);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.Name = "frmDependentProductGroup";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "";
            this.Load += new System.EventHandler(this.frmDependentProductGroup_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).EndInit();
            this.radGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
