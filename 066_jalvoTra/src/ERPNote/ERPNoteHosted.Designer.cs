namespace jalvoTra.ERPNote
{
    partial class ERPNoteHosted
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

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listViewERPNote = new System.Windows.Forms.ListView();
            this.contextMenuListView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageListERPNote = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuERPNote = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.categoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnAddNote = new Telerik.WinControls.UI.RadButton();
            this.btnDeleteNote = new Telerik.WinControls.UI.RadButton();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.contextMenuListView.SuspendLayout();
            this.contextMenuERPNote.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnAddNote)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDeleteNote)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewERPNote
            // 
            this.listViewERPNote.ContextMenuStrip = this.contextMenuListView;
            this.listViewERPNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewERPNote.LargeImageList = this.imageListERPNote;
            this.listViewERPNote.Location = new System.Drawing.Point(0, 33);
            this.listViewERPNote.Name = "listViewERPNote";
            this.listViewERPNote.Size = new System.Drawing.Size(190, 172);
            this.listViewERPNote.TabIndex = 0;
            this.listViewERPNote.UseCompatibleStateImageBehavior = false;
            this.listViewERPNote.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewERPNote_MouseClick);
            this.listViewERPNote.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewERPNote_MouseDoubleClick);
            this.listViewERPNote.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewERPNote_KeyDown);
            // 
            // contextMenuListView
            // 
            this.contextMenuListView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem});
            this.contextMenuListView.Name = "contextMenuListView";
            this.contextMenuListView.Size = new System.Drawing.Size(104, 26);
            this.contextMenuListView.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuListView_Opening);
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.newToolStripMenuItem.Text = "New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // imageListERPNote
            // 
            this.imageListERPNote.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageListERPNote.ImageSize = new System.Drawing.Size(128, 128);
            this.imageListERPNote.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // contextMenuERPNote
            // 
            this.contextMenuERPNote.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.categoryToolStripMenuItem});
            this.contextMenuERPNote.Name = "contextMenuERPNote";
            this.contextMenuERPNote.Size = new System.Drawing.Size(118, 70);
            this.contextMenuERPNote.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuERPNote_Opening);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // categoryToolStripMenuItem
            // 
            this.categoryToolStripMenuItem.Name = "categoryToolStripMenuItem";
            this.categoryToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.categoryToolStripMenuItem.Text = "Category";
            // 
            // btnAddNote
            // 
            this.btnAddNote.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.btnAddNote.Image = new System.Drawing.Bitmap(16, 16);
            this.btnAddNote.Location = new System.Drawing.Point(3, 3);
            this.btnAddNote.Name = "btnAddNote";
            this.btnAddNote.Size = new System.Drawing.Size(24, 24);
            this.btnAddNote.TabIndex = 1;
            this.btnAddNote.ThemeName = "Telerik";
            this.btnAddNote.Click += new System.EventHandler(this.btnAddNote_Click);
            this.btnAddNote.ToolTipTextNeeded += new Telerik.WinControls.ToolTipTextNeededEventHandler(this.btnAddNote_ToolTipTextNeeded);
            // 
            // btnDeleteNote
            // 
            this.btnDeleteNote.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.btnDeleteNote.Image = new System.Drawing.Bitmap(16, 16);
            this.btnDeleteNote.Location = new System.Drawing.Point(33, 3);
            this.btnDeleteNote.Name = "btnDeleteNote";
            this.btnDeleteNote.Size = new System.Drawing.Size(24, 24);
            this.btnDeleteNote.TabIndex = 2;
            this.btnDeleteNote.ThemeName = "Telerik";
            this.btnDeleteNote.Click += new System.EventHandler(this.btnDeleteNote_Click);
            this.btnDeleteNote.ToolTipTextNeeded += new Telerik.WinControls.ToolTipTextNeededEventHandler(this.btnDeleteNote_ToolTipTextNeeded);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btnAddNote);
            this.flowLayoutPanel1.Controls.Add(this.btnDeleteNote);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(190, 30);
            this.flowLayoutPanel1.TabIndex = 3;
            // 
            // ERPNoteHosted
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listViewERPNote);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "ERPNoteHosted";
            this.Size = new System.Drawing.Size(190, 205);
            this.contextMenuListView.ResumeLayout(false);
            this.contextMenuERPNote.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnAddNote)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDeleteNote)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
