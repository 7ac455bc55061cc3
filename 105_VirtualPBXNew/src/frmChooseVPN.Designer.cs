using System;
using System.Data;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using Telerik.WinControls.Themes;
using Telerik.WinControls.UI;
using Telerik.WinControls.Localization;

namespace VirtualPBXNew
{
	[DesignerGenerated()]
	public class frmChooseVPN : RadForm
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
		public System.Data.DataTable VPNdata;
		public string Loc;
		public string IP;
		public string Username;
		public string Password;
		public string RouterIP;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.SuspendLayout();
			//
			//frmChooseVPN
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(214, 217);
			this.Name = "frmChooseVPN";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Choose VPN";
			this.Shown += frmChooseVPN_Shown;
			this.ResumeLayout(false);
		}
		public frmChooseVPN()
		{
			InitializeComponent();
		}
		private void frmChooseVPN_Shown(object sender, System.EventArgs e)
		{
			int ctrlPosition = 15;

			foreach (DataRow row in VPNdata.Rows)
			{
				if (row["Location"].Equals(DBNull.Value) | row["VPNIP"].Equals(DBNull.Value) | row["UserName"].Equals(DBNull.Value) | row["Password"].Equals(DBNull.Value))
				{
				}
				else
				{
					RadButton btn = new RadButton();
					btn.Text = row["Location"].ToString();
					btn.Tag = row;
					btn.Left = 5;
					btn.Top = ctrlPosition;
					btn.Width = 200;
					btn.AutoSize = true;
					ctrlPosition += 25;
					btn.Click += btnClick;
					Controls.Add(btn);
				}
			}
			Height = ctrlPosition + 50;
		
			ReadOnlyAccessControl.FormControlsEnabledState(this);
}
		public void btnClick(object sender, System.EventArgs e)
		{
			RadButton btn = (RadButton)sender;
			DataRow row = (DataRow)btn.Tag;
			Loc = row["Location"].ToString();
			IP = row["VPNIP"].ToString();
			Username = row["UserName"].ToString();
			Password = row["Password"].ToString();
			RouterIP = row["RouterIP"].ToString();
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
