/*
 * Modal dialog around CheckItems: the constructor loads the items (except in the designer),
 * SelectedItems passes straight through, and OK or Cancel sets DialogResult, which closes a form
 * shown with ShowDialog. Set SelectedItems after construction, since only listed Ids can be
 * checked.
 */
using jalvoTra.EmployeeWizard;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace jalvoTra.EmployeeWizard
{
    public partial class frmCheckItems : RadForm
    {
        public frmCheckItems(List<Item> Items)
        {
            InitializeComponent();

            if (!this.IsDesignMode)
            {
                checkItems.Items = Items;
            }
        }
        public List<int> SelectedItems
        {
            get
            {
                return checkItems.SelectedItems;
            }
            set
            {
                checkItems.SelectedItems = value;
            }
        }
        

        private void btnOkay_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
