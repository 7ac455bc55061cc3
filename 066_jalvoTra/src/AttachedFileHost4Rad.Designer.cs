using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace jalvoTra
{
    partial class AttachedFileHost4Rad
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.radListView1 = new Telerik.WinControls.UI.RadListView();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.radContextMenu1 = new Telerik.WinControls.UI.RadContextMenu(this.components);
            this.radMenuItem1 = new Telerik.WinControls.UI.RadMenuItem();
            this.radContextMenuManager1 = new Telerik.WinControls.UI.RadContextMenuManager();
            ((System.ComponentModel.ISupportInitialize)(this.radListView1)).BeginInit();
            this.SuspendLayout();
            // 
            // radListView1
            // 
            this.radListView1.AllowEdit = false;
            this.radListView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radListView1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radListView1.Location = new System.Drawing.Point(0, 0);
            this.radListView1.Name = "radListView1";
            this.radContextMenuManager1.SetRadContextMenu(this.radListView1, this.radContextMenu1);
            this.radListView1.Size = new System.Drawing.Size(435, 275);
            this.radListView1.TabIndex = 3;
            this.radListView1.ItemMouseDoubleClick += new Telerik.WinControls.UI.ListViewItemEventHandler(this.radListView1_ItemMouseDoubleClick);
            this.radListView1.ItemEditing += new Telerik.WinControls.UI.ListViewItemEditingEventHandler(this.radListView1_ItemEditing);
            this.radListView1.ItemEdited += new Telerik.WinControls.UI.ListViewItemEditedEventHandler(this.radListView1_ItemEdited);
            this.radListView1.ItemRemoving += new Telerik.WinControls.UI.ListViewItemCancelEventHandler(this.radListView1_ItemRemoving);
            // 
            // radContextMenu1
            // 
            this.radContextMenu1.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.radMenuItem1});
            this.radContextMenu1.DropDownOpening += new System.ComponentModel.CancelEventHandler(this.radContextMenu1_DropDownOpening);
            // 
            // radMenuItem1
            // 
            this.radMenuItem1.Name = "radMenuItem1";
            this.radMenuItem1.Text = "Save As";
            this.radMenuItem1.Click += new System.EventHandler(this.radMenuItem1_Click);
            // 
            // AttachedFileHost4Rad
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radListView1);
            this.Name = "AttachedFileHost4Rad";
            this.Size = new System.Drawing.Size(435, 275);
            ((System.ComponentModel.ISupportInitialize)(this.radListView1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Telerik.WinControls.UI.RadListView radListView1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private Telerik.WinControls.UI.RadContextMenu radContextMenu1;
        private Telerik.WinControls.UI.RadMenuItem radMenuItem1;
        private Telerik.WinControls.UI.RadContextMenuManager radContextMenuManager1;
    }
}
