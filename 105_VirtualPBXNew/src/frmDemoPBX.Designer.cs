using System;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using Telerik.WinControls.Themes;
using Telerik.WinControls.UI;
using System.Text;

namespace VirtualPBXNew
{
	[DesignerGenerated()]
	public class frmDemoPBX : RadForm
	{
		//Form overrides dispose to clean up the component list.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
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
		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
		internal Telerik.WinControls.UI.RadRadioButton RadioButton1;
		internal Telerik.WinControls.UI.RadRadioButton RadioButton2;
		internal Telerik.WinControls.UI.RadRadioButton RadioButton3;
		internal Telerik.WinControls.UI.RadButton btnOK;
		internal Telerik.WinControls.UI.RadButton btnCancel;
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDemoPBX));
			this.RadioButton1 = new Telerik.WinControls.UI.RadRadioButton();
			this.RadioButton2 = new Telerik.WinControls.UI.RadRadioButton();
			this.RadioButton3 = new Telerik.WinControls.UI.RadRadioButton();
			this.btnOK = new Telerik.WinControls.UI.RadButton();
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCancel = new Telerik.WinControls.UI.RadButton();
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			((System.ComponentModel.ISupportInitialize)this.RadioButton1).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.RadioButton2).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.RadioButton3).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.btnOK).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.btnCancel).BeginInit();
			((System.ComponentModel.ISupportInitialize)this).BeginInit();
			this.SuspendLayout();
			//
			//RadioButton1
			//
			this.RadioButton1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.RadioButton1.AutoSize = false;
			this.RadioButton1.Location = new System.Drawing.Point(0, 0);
			this.RadioButton1.Name = "RadioButton1";
			this.RadioButton1.Size = new System.Drawing.Size(467, 104);
			this.RadioButton1.TabIndex = 0;
			this.RadioButton1.TabStop = true;
			this.RadioButton1.Text = resources.GetString("RadioButton1.Text");
			{
				this.RadioButton1.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
			}
			//
			//RadioButton2
			//
			this.RadioButton2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.RadioButton2.AutoSize = false;
			this.RadioButton2.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			this.RadioButton2.Location = new System.Drawing.Point(0, 104);
			this.RadioButton2.Name = "RadioButton2";
			this.RadioButton2.Size = new System.Drawing.Size(467, 104);
			this.RadioButton2.TabIndex = 1;
			this.RadioButton2.Text = resources.GetString("RadioButton2.Text");
			//
			//RadioButton3
			//
			this.RadioButton3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.RadioButton3.AutoSize = false;
			this.RadioButton3.Location = new System.Drawing.Point(0, 208);
			this.RadioButton3.Name = "RadioButton3";
			this.RadioButton3.Size = new System.Drawing.Size(467, 94);
			this.RadioButton3.TabIndex = 2;
			this.RadioButton3.Text = resources.GetString("RadioButton3.Text");
			//
			//btnOK
			//
			this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOK.Location = new System.Drawing.Point(382, 306);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			//
			//btnCancel
			//
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(12, 306);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			//
			//frmDemoPBX
			//
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(469, 341);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.RadioButton3);
			this.Controls.Add(this.RadioButton2);
			this.Controls.Add(this.RadioButton1);
			this.Name = "frmDemoPBX";
			this.RootElement.ApplyShapeToControl = true;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "frmDemoPBX";
			((System.ComponentModel.ISupportInitialize)this.RadioButton1).EndInit();
			((System.ComponentModel.ISupportInitialize)this.RadioButton2).EndInit();
			((System.ComponentModel.ISupportInitialize)this.RadioButton3).EndInit();
			((System.ComponentModel.ISupportInitialize)this.btnOK).EndInit();
			((System.ComponentModel.ISupportInitialize)this.btnCancel).EndInit();
			((System.ComponentModel.ISupportInitialize)this).EndInit();
			this.Shown += frmDemoPBX_Shown;
			this.ResumeLayout(false);
		}
		public frmDemoPBX()
		{
			InitializeComponent();
		}
		private void frmDemoPBX_Shown(object sender, System.EventArgs e)
		{
			ReadOnlyAccessControl.FormControlsEnabledState(this);
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
	}
}
