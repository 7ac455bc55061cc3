/*
 * Holds the designer half of the form. InitializeComponent creates, places and labels the Telerik
 * controls, hooks Load to frmSetVariables_Load and the Save and Cancel clicks to their handlers,
 * and Dispose releases the designer container.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;

namespace VirtualPBXNew
{
    public partial class frmSetVariables
    {
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // The finally block runs base.Dispose even if disposing the container throws.
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }


        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        private void InitializeComponent()
        {
            radLblPattern = new RadLabel();
            radBtnCancel = new Telerik.WinControls.UI.RadButton();
            radTxtContentHolder = new Telerik.WinControls.UI.RadTextBoxControl();
            radLblContentHolder = new Telerik.WinControls.UI.RadLabel();
            radTextBoxControl2 = new Telerik.WinControls.UI.RadTextBoxControl();
            radTxtValue = new Telerik.WinControls.UI.RadTextBoxControl();
            radTxtName = new Telerik.WinControls.UI.RadTextBox();
            radLblValue = new Telerik.WinControls.UI.RadLabel();
            radLblName = new Telerik.WinControls.UI.RadLabel();
            radBtnSave = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)radLblPattern).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radBtnCancel).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radTxtContentHolder).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radLblContentHolder).BeginInit();
            radLblContentHolder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)radTextBoxControl2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radTxtValue).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radTxtName).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radLblValue).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radLblName).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radBtnSave).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            radLblPattern.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold);
            radLblPattern.ForeColor = System.Drawing.Color.Red;
            radLblPattern.Location = new System.Drawing.Point(8, 36);
            radLblPattern.Name = "radLblPattern";
            radLblPattern.Size = new System.Drawing.Size(2, 2);
            radLblPattern.TabIndex = 20;
            radBtnCancel.Location = new System.Drawing.Point(8, 126);
            radBtnCancel.Name = "radBtnCancel";
            radBtnCancel.Size = new System.Drawing.Size(110, 24);
            radBtnCancel.TabIndex = 35;
            radBtnCancel.Text = "Cancel";
            radBtnCancel.Click += new System.EventHandler(this.radBtnCancel_Click);
            radTxtContentHolder.Location = new System.Drawing.Point(96, 98);
            radTxtContentHolder.Name = "radTxtContentHolder";
            radTxtContentHolder.Size = new System.Drawing.Size(256, 22);
            radTxtContentHolder.TabIndex = 27;
            radLblContentHolder.Controls.Add(this.radTextBoxControl2);
            radLblContentHolder.Location = new System.Drawing.Point(8, 98);
            radLblContentHolder.Name = "radLblContentHolder";
            radLblContentHolder.Size = new System.Drawing.Size(80, 18);
            radLblContentHolder.TabIndex = 26;
            radLblContentHolder.Text = "ContentHolder";
            // 
            // radTextBoxControl2
            // 
            radTextBoxControl2.Location = new System.Drawing.Point(0, 24);
            radTextBoxControl2.Name = "radTextBoxControl2";
            radTextBoxControl2.Size = new System.Drawing.Size(196, 22);
            radTextBoxControl2.TabIndex = 7;
            radTxtValue.Location = new System.Drawing.Point(96, 54);
            radTxtValue.Name = "radTxtValue";
            radTxtValue.Size = new System.Drawing.Size(256, 22);
            radTxtValue.TabIndex = 23;
            radTxtName.Location = new System.Drawing.Point(96, 12);
            radTxtName.Name = "radTxtName";
            radTxtName.Size = new System.Drawing.Size(256, 20);
            radTxtName.TabIndex = 21;
            radLblValue.Location = new System.Drawing.Point(8, 54);
            radLblValue.Name = "radLblValue";
            radLblValue.Size = new System.Drawing.Size(36, 18);
            radLblValue.TabIndex = 18;
            radLblValue.Text = "Værdi";
            radLblName.Location = new System.Drawing.Point(8, 12);
            radLblName.Name = "radLblName";
            radLblName.Size = new System.Drawing.Size(32, 18);
            radLblName.TabIndex = 17;
            radLblName.Text = "Navn";
            radBtnSave.Location = new System.Drawing.Point(242, 126);
            radBtnSave.Name = "radBtnSave";
            radBtnSave.Size = new System.Drawing.Size(110, 24);
            radBtnSave.TabIndex = 36;
            radBtnSave.Text = "Save";
            radBtnSave.Click += new System.EventHandler(this.radBtnSave_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF((float)6, (float)13);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(364, 157);
            this.Controls.Add(radLblPattern);
            this.Controls.Add(radTxtName);
            this.Controls.Add(radBtnSave);
            this.Controls.Add(radBtnCancel);
            this.Controls.Add(radTxtContentHolder);
            this.Controls.Add(radLblContentHolder);
            this.Controls.Add(radTxtValue);
            this.Controls.Add(radLblValue);
            this.Controls.Add(radLblName);
            this.Name = "frmSetVariables";
            this.Text = "frmSetVariables";
            this.Load += new System.EventHandler(this.frmSetVariables_Load);
            ((System.ComponentModel.ISupportInitialize)radLblPattern).EndInit();
            ((System.ComponentModel.ISupportInitialize)radBtnCancel).EndInit();
            ((System.ComponentModel.ISupportInitialize)radTxtContentHolder).EndInit();
            ((System.ComponentModel.ISupportInitialize)radLblContentHolder).EndInit();
            radLblContentHolder.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)radTextBoxControl2).EndInit();
            ((System.ComponentModel.ISupportInitialize)radTxtValue).EndInit();
            ((System.ComponentModel.ISupportInitialize)radTxtName).EndInit();
            ((System.ComponentModel.ISupportInitialize)radLblValue).EndInit();
            ((System.ComponentModel.ISupportInitialize)radLblName).EndInit();
            ((System.ComponentModel.ISupportInitialize)radBtnSave).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Starts at 2 by 2 pixels with no text; radBtnSave_Click writes the pattern mismatch
        /// message into it, shown in bold red.
        /// </summary>
        private Telerik.WinControls.UI.RadLabel radLblPattern;
        private Telerik.WinControls.UI.RadButton radBtnCancel;
        private Telerik.WinControls.UI.RadTextBoxControl radTxtContentHolder;
        private Telerik.WinControls.UI.RadLabel radLblContentHolder;
        private Telerik.WinControls.UI.RadTextBoxControl radTextBoxControl2;
        private Telerik.WinControls.UI.RadTextBoxControl radTxtValue;
        private Telerik.WinControls.UI.RadTextBox radTxtName;
        private Telerik.WinControls.UI.RadLabel radLblValue;
        private Telerik.WinControls.UI.RadLabel radLblName;
        private Telerik.WinControls.UI.RadButton radBtnSave;
    }
}
