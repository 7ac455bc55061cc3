/*
 * Asks which kind of message file to use and reports the choice in SubID. It has three fixed
 * buttons, plus extra periodic buttons built at Load when PeriodicAnnouncementCount is greater
 * than 1. Every button sets DialogResult to OK, which closes the form when it is shown modally, so
 * the caller reads SubID after ShowDialog.
 */
#pragma warning disable CS0109 // 'new' keyword is not required - debugger doesn't agree

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using jalvoTra;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using VirtualPBXNew;

namespace VirtualPBXNew
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class frmFiletype :   Telerik.WinControls.UI.RadForm

    {

#region "Windows Form Designer generated code"

        [DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components is not null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        internal Telerik.WinControls.UI.RadButton btnMessage;
        internal Telerik.WinControls.UI.RadButton btnOpMessage;
        internal Telerik.WinControls.UI.RadButton btnPeriodic;
        internal FlowLayoutPanel FlowLayoutPanel1;
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.btnMessage = new Telerik.WinControls.UI.RadButton();
            this.btnMessage.Click += new EventHandler(this.btnMessage_Click);
            this.btnOpMessage = new Telerik.WinControls.UI.RadButton();
            this.btnOpMessage.Click += new EventHandler(this.btnOpMessage_Click);
            this.btnPeriodic = new Telerik.WinControls.UI.RadButton();
            this.btnPeriodic.Click += new EventHandler(this.btnPeriodic_Click);
            this.FlowLayoutPanel1 = new FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)this.btnMessage).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.btnOpMessage).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.btnPeriodic).BeginInit();
            this.FlowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            // 
            // btnMessage
            // 
            this.btnMessage.Location = new System.Drawing.Point(3, 3);
            this.btnMessage.Name = "btnMessage";
            this.btnMessage.Size = new System.Drawing.Size(230, 23);
            this.btnMessage.TabIndex = 0;
            this.btnMessage.Text = "Message before Queue";
            // 
            // btnOpMessage
            // 
            this.btnOpMessage.Location = new System.Drawing.Point(3, 32);
            this.btnOpMessage.Name = "btnOpMessage";
            this.btnOpMessage.Size = new System.Drawing.Size(230, 23);
            this.btnOpMessage.TabIndex = 1;
            this.btnOpMessage.Text = "Message for the Operator";
            // 
            // btnPeriodic
            // 
            this.btnPeriodic.Location = new System.Drawing.Point(3, 61);
            this.btnPeriodic.Name = "btnPeriodic";
            this.btnPeriodic.Size = new System.Drawing.Size(230, 23);
            this.btnPeriodic.TabIndex = 2;
            this.btnPeriodic.Text = "Periodic Message for Customer";
            // 
            // FlowLayoutPanel1
            // 
            this.FlowLayoutPanel1.AutoSize = true;
            this.FlowLayoutPanel1.Controls.Add(this.btnMessage);
            this.FlowLayoutPanel1.Controls.Add(this.btnOpMessage);
            this.FlowLayoutPanel1.Controls.Add(this.btnPeriodic);
            this.FlowLayoutPanel1.Dock = DockStyle.Fill;
            this.FlowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
            this.FlowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.FlowLayoutPanel1.Name = "FlowLayoutPanel1";
            this.FlowLayoutPanel1.Size = new System.Drawing.Size(244, 92);
            this.FlowLayoutPanel1.TabIndex = 3;
            // 
            // frmFiletype
            // 
            ((System.Windows.Forms.ContainerControl)(this)).AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            ((System.Windows.Forms.ContainerControl)(this)).AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            ((System.Windows.Forms.Form)(this)).ClientSize = new System.Drawing.Size(244, 92);
            this.Controls.Add(this.FlowLayoutPanel1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "frmFiletype";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "File Type";
            ((System.ComponentModel.ISupportInitialize)this.btnMessage).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.btnOpMessage).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.btnPeriodic).EndInit();
            this.FlowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ((System.Windows.Forms.Form)(this)).Shown += new EventHandler(frmFiletype_Shown);
            ((System.Windows.Forms.Form)(this)).Load += new EventHandler(frmFiletype_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

#endregion
        /// <summary>
        /// Result code: "56" for the operator message, "57" for the first periodic message, and
        /// "57" plus the index for the extra buttons. The first button leaves whatever value was
        /// already there.
        /// </summary>
        public string SubID;
        /// <summary>
        /// Set by the caller before showing the form; Load reads it to decide how many periodic
        /// buttons to add.
        /// </summary>
        internal int PeriodicAnnouncementCount;
        public frmFiletype()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shown follows Load, so the extra buttons already exist when the access state is applied.
        /// </summary>
        private void frmFiletype_Shown(object sender, EventArgs e)
        {
            // set form and controls state 
            ReadOnlyAccessControl.FormControlsEnabledState(this);
        }

        private void btnMessage_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void btnOpMessage_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            SubID = "56";
        }

        private void btnPeriodic_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            SubID = "57";
        }

        private void frmFiletype_Load(object sender, EventArgs e)
        {
            if (PeriodicAnnouncementCount > 1)
            {
                int gg = 2;
                // Buttons run from #2 up to the count, capped at 9: a count of 4 gives #2 to #4,
                // and a count of 20 gives #2 to #9.
                int maxannouncement = Math.Min(9, PeriodicAnnouncementCount);
                for (int i = gg, loopTo = maxannouncement; i <= loopTo; i++)
                {
                    var ButtonControl = new Telerik.WinControls.UI.RadButton();
                    ButtonControl.Left = btnPeriodic.Left;
                    ButtonControl.Height = btnPeriodic.Height;
                    ButtonControl.Width = btnPeriodic.Width;
                    ButtonControl.Text = btnPeriodic.Text + " #" + i.ToString();
                    // Carries the code back to btnPeriodicRest, for example "573" for button #3.
                    ButtonControl.AccessibleDescription = "57" + i.ToString();
                    ButtonControl.Visible = true;
                    // The flow panel stacks the button below the others, which overrides the Left
                    // copied above.
                    FlowLayoutPanel1.Controls.Add(ButtonControl);
                    ButtonControl.Click += new EventHandler(btnPeriodicRest);
                }
            }
        }

        /// <summary>
        /// Shared by every extra button; the sender shows which one was clicked.
        /// </summary>
        private void btnPeriodicRest(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            SubID = ((Telerik.WinControls.UI.RadButton)sender).AccessibleDescription;
        }
    }
}
