namespace jalvoTra.ERPNote
{
    partial class frmShowERPNote
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmShowERPNote));
            this.txtNote = new Telerik.WinControls.UI.RadTextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblLastEdit = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNote)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblLastEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // txtNote
            // 
            this.txtNote.AcceptsReturn = true;
            this.txtNote.AutoSize = false;
            this.txtNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtNote.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNote.Location = new System.Drawing.Point(0, 0);
            this.txtNote.Multiline = true;
            this.txtNote.Name = "txtNote";
            this.txtNote.Size = new System.Drawing.Size(301, 216);
            this.txtNote.TabIndex = 14;
            this.txtNote.TextChanged += new System.EventHandler(this.txtNote_TextChanged);
            ((Telerik.WinControls.Primitives.FillPrimitive)(((Telerik.WinControls.Primitives.TextBoxFillPrimitive)(((Telerik.WinControls.UI.RadTextBoxElement)(this.txtNote.GetChildAt(0))).GetChildAt(1))))).BackColor2 = System.Drawing.SystemColors.Control;
            ((Telerik.WinControls.Primitives.FillPrimitive)(((Telerik.WinControls.Primitives.TextBoxFillPrimitive)(((Telerik.WinControls.UI.RadTextBoxElement)(this.txtNote.GetChildAt(0))).GetChildAt(1))))).BackColor3 = System.Drawing.Color.Empty;
            ((Telerik.WinControls.Primitives.FillPrimitive)(((Telerik.WinControls.Primitives.TextBoxFillPrimitive)(((Telerik.WinControls.UI.RadTextBoxElement)(this.txtNote.GetChildAt(0))).GetChildAt(1))))).BackColor4 = System.Drawing.Color.Empty;
            ((Telerik.WinControls.Primitives.FillPrimitive)(((Telerik.WinControls.Primitives.TextBoxFillPrimitive)(((Telerik.WinControls.UI.RadTextBoxElement)(this.txtNote.GetChildAt(0))).GetChildAt(1))))).BackColor = System.Drawing.Color.White;
            ((Telerik.WinControls.Primitives.TextBoxFillPrimitive)(((Telerik.WinControls.UI.RadTextBoxElement)(this.txtNote.GetChildAt(0))).GetChildAt(1))).ClipDrawing = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.panel1.Controls.Add(this.lblLastEdit);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 216);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(301, 21);
            this.panel1.TabIndex = 15;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // lblLastEdit
            // 
            this.lblLastEdit.Location = new System.Drawing.Point(4, 1);
            this.lblLastEdit.Name = "lblLastEdit";
            this.lblLastEdit.Size = new System.Drawing.Size(58, 18);
            this.lblLastEdit.TabIndex = 6;
            this.lblLastEdit.Text = "IbILastEdit";
            // 
            // frmShowERPNote
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(301, 237);
            this.Controls.Add(this.txtNote);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmShowERPNote";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmShowERPNote_KeyDown);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.txtNote, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNote)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblLastEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Telerik.WinControls.UI.RadTextBox txtNote;
        private System.Windows.Forms.Panel panel1;
        private Telerik.WinControls.UI.RadLabel lblLastEdit;
    }
}
