/*
 * Shows a list of error strings in a fixed-size window under a caller-given title. The public
 * constructor first runs the private one so the controls exist, then sets the caption and binds
 * the list. The OK button ends the dialog with an OK result.
 */
using jalvoTra;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using IContainer = System.ComponentModel.IContainer;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace jalvano.Dialogs
{
    public class ErrorDialog : RadForm
    {       
        private RadListView LsvErrors;
        private RadButton BtnOK;
        private IContainer components = null;

        private ErrorDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chaining to the private constructor builds LsvErrors before its DataSource is assigned
        /// here.
        /// </summary>
        public ErrorDialog(List<string> errorDto, string title) : this()
        {
            this.Text = title;
            this.LsvErrors.DataSource = errorDto;
        }

        #region Events

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult ends a modal ShowDialog call with OK, and AcceptButton routes
            // the Enter key here too.
            DialogResult = DialogResult.OK;
        }

        #endregion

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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorDialog));
            this.LsvErrors = new Telerik.WinControls.UI.RadListView();
            this.BtnOK = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.LsvErrors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // LsvErrors
            // 
            this.LsvErrors.AllowColumnReorder = false;
            this.LsvErrors.AllowEdit = false;
            this.LsvErrors.AllowRemove = false;
            this.LsvErrors.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LsvErrors.AutoScroll = true;
            this.LsvErrors.AutoSizeColumnsMode = Telerik.WinControls.UI.ListViewAutoSizeColumnsMode.Fill;
            this.LsvErrors.HotTracking = false;
            this.LsvErrors.Location = new System.Drawing.Point(12, 12);
            this.LsvErrors.Name = "LsvErrors";
            this.LsvErrors.ShowGridLines = true;
            this.LsvErrors.Size = new System.Drawing.Size(379, 149);
            this.LsvErrors.TabIndex = 0;
            // 
            // BtnOK
            // 
            this.BtnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnOK.Location = new System.Drawing.Point(146, 178);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(110, 24);
            this.BtnOK.TabIndex = 1;
            this.BtnOK.Text = "OK";
            this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // ErrorDialog
            // 
            this.AcceptButton = this.BtnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(403, 214);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.LsvErrors);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ErrorDialog";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "ErrorDialog";
            ((System.ComponentModel.ISupportInitialize)(this.LsvErrors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
