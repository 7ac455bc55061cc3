/*
 * Shows a sorted, check-on-click list of Item entries and exchanges the checked state as a list of
 * Ids. Callers fill the list through Items first and then check entries through SelectedItems,
 * since the setter can only check Ids already listed. Reading SelectedItems returns the Ids of the
 * checked entries, and ClearSelected unchecks all of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TranslationsWinForm;

namespace jalvoTra.EmployeeWizard
{
    public class Item
    {
        public int Id { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// The list box displays and sorts its entries by this text.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }


    public class CheckItems : UserControl
    {
        private CheckedListBox chkListBoxItems;
        private System.ComponentModel.IContainer components = null;
        private Panel panel1;

        public CheckItems()
        {
            InitializeComponent();
        }

        public List<Item> Items
        {
            // Appends to any entries already listed; nothing is cleared, and a null list adds
            // nothing.
            set
            {
                if (value != null)
                {
                    foreach (Item g in value)
                    {
                        chkListBoxItems.Items.Add(g);
                    }
                }

            }
        }

        public List<int> SelectedItems
        {
            get
            {
                return chkListBoxItems.CheckedItems.Cast<Item>().Select(x => x.Id).ToList();
            }
            // Only checks, never unchecks, and Ids with no listed entry are ignored; two entries
            // sharing an Id make SingleOrDefault throw. The list is sorted by Name, so the
            // position is found with IndexOf rather than taken from the source order.
            set
            {
                if (value != null)
                {
                    foreach (int selectedItem in value)
                    {
                        Item item = chkListBoxItems.Items.Cast<Item>().Where(x => x.Id == selectedItem).SingleOrDefault();
                        if (item != null)
                        {
                            int index = chkListBoxItems.Items.IndexOf(item);
                            chkListBoxItems.SetItemChecked(index, true);
                        }
                    }
                }
            }
        }

        public void ClearSelected()
        {
            for (int i = 0; i < chkListBoxItems.Items.Count; i++)
            {
                chkListBoxItems.SetItemChecked(i, false);
            }
        }

        /// <summary>
        /// Wired to Load in InitializeComponent; translates the child controls once the control
        /// loads.
        /// </summary>
        private void FunctionKeyValue_Load(object sender, EventArgs e)
        {
            FormTranslations.TranslateForm(this.Controls);
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code


        private void InitializeComponent()
        {
            this.chkListBoxItems = new System.Windows.Forms.CheckedListBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkListBoxProductGroups
            // 
            this.chkListBoxItems.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.chkListBoxItems.CheckOnClick = true;
            this.chkListBoxItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkListBoxItems.FormattingEnabled = true;
            this.chkListBoxItems.Location = new System.Drawing.Point(0, 0);
            this.chkListBoxItems.Name = "chkListBoxProductGroups";
            this.chkListBoxItems.Size = new System.Drawing.Size(391, 470);
            this.chkListBoxItems.Sorted = true;
            this.chkListBoxItems.TabIndex = 16;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkListBoxItems);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(391, 470);
            this.panel1.TabIndex = 17;
            // 
            // FunctionKeyValue
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "FunctionKeyValue";
            this.Size = new System.Drawing.Size(391, 470);
            this.Load += new System.EventHandler(this.FunctionKeyValue_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
