/*
 * A dialog that rejects one OCHDonorApproval row chosen by ID. The constructor fills the reason
 * list from the OCHDonorApprovalRejectReasons table, and picking a reason copies its description
 * into the message box. OK reloads the row, writes the reason, the message text, the status and
 * the state, and saves it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using jalvoTra;
using elbeLix;
using Telerik.WinControls.UI.Data;

namespace jalvano {
	public class frmOCHDonorApprovalReject : RadForm {
		private readonly int rowID;

		private Telerik.WinControls.UI.RadButton CancelBtn;
		private Telerik.WinControls.UI.RadButton OkBtn;
		private elbeLix.iRadDropDownList RejectReasonDropdown;
		private System.Windows.Forms.TextBox RejectMessageTextbox;
		private System.ComponentModel.IContainer components = null;

		public frmOCHDonorApprovalReject(int rowID) {
			this.rowID = rowID;
			
			InitializeComponent();
			LoadRejectReasons();
		}

		private void LoadRejectReasons() {
			string query = "SELECT * FROM [OCHDonorApprovalRejectReasons]";
			DataTable result = MDIMain.GetDataTable(query);
			
			List<RadListDataItem> dataSource = new List<RadListDataItem>();
			
			for (int i = 0; i < result.Rows.Count; i++) {
				DataRow row = result.Rows[i];
				// Each item shows the reason's Description and carries its ID.
				dataSource.Add(new RadListDataItem((string)row["Description"], (int)row["ID"]));
			}

			RejectReasonDropdown.DataSource = dataSource;
		}

		private void RejectButton_Click(object sender, EventArgs e) {
			string query = "SELECT * FROM [OCHDonorApproval] WHERE [ID] = @ID";
			// The row is read fresh here; Rows[0] throws if the ID is missing.
			DataTable donorApprovalTable = MDIMain.GetDataTable(query, "@ID", rowID);
			
			DataRow row = donorApprovalTable.Rows[0];
			row["RejectReason"] = ((RadListDataItem)RejectReasonDropdown.SelectedValue).Value;
			row["RejectText"] = RejectMessageTextbox.Text;
			row["Status"] = 2;
			// Status 2 as in the accept dialog, but State 3 instead of 2.
			row["State"] = 3;
			
			MDIMain.SaveDataTable(donorApprovalTable);
			
			DialogResult = DialogResult.OK;
		}

		private void CancelButton_Click(object sender, EventArgs e) {
			DialogResult = DialogResult.Cancel;
		}

		private void RejectReasonDropdown_SelectedIndexChanged(object sender, PositionChangedEventArgs e) {
			if (RejectReasonDropdown.SelectedItem != null) {
				// This replaces any typed text with the chosen reason's description, which the
				// user can still edit before pressing OK.
				RejectMessageTextbox.Text = RejectReasonDropdown.SelectedItem.Text;
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.CancelBtn = new Telerik.WinControls.UI.RadButton();
			this.OkBtn = new Telerik.WinControls.UI.RadButton();
			this.RejectReasonDropdown = new elbeLix.iRadDropDownList();
			this.RejectMessageTextbox = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.CancelBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.OkBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RejectReasonDropdown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(218, 214);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(62, 24);
			this.CancelBtn.TabIndex = 19;
			this.CancelBtn.Text = "&Cancel";
			this.CancelBtn.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// OkBtn
			// 
			this.OkBtn.Location = new System.Drawing.Point(150, 214);
			this.OkBtn.Name = "OkBtn";
			this.OkBtn.Size = new System.Drawing.Size(62, 24);
			this.OkBtn.TabIndex = 18;
			this.OkBtn.Text = "&OK";
			this.OkBtn.Click += new System.EventHandler(this.RejectButton_Click);
			// 
			// RejectReasonDropdown
			// 
			this.RejectReasonDropdown.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.RejectReasonDropdown.DropDownAnimationEnabled = true;
			this.RejectReasonDropdown.EnableMouseWheel = false;
			this.RejectReasonDropdown.Location = new System.Drawing.Point(12, 12);
			this.RejectReasonDropdown.MinimumSize = new System.Drawing.Size(45, 20);
			this.RejectReasonDropdown.Name = "RejectReasonDropdown";
			this.RejectReasonDropdown.Size = new System.Drawing.Size(268, 20);
			this.RejectReasonDropdown.TabIndex = 20;
			this.RejectReasonDropdown.Tag = "Reject Reason";
			this.RejectReasonDropdown.Text = "Reject Reason";
			this.RejectReasonDropdown.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.RejectReasonDropdown_SelectedIndexChanged);
			// 
			// RejectMessageTextbox
			// 
			this.RejectMessageTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.RejectMessageTextbox.Location = new System.Drawing.Point(12, 38);
			this.RejectMessageTextbox.Multiline = true;
			this.RejectMessageTextbox.Name = "RejectMessageTextbox";
			this.RejectMessageTextbox.Size = new System.Drawing.Size(268, 170);
			this.RejectMessageTextbox.TabIndex = 21;
			// 
			// frmOCHDonorApprovalReject
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 250);
			this.Controls.Add(this.RejectMessageTextbox);
			this.Controls.Add(this.RejectReasonDropdown);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OkBtn);
			this.Name = "frmOCHDonorApprovalReject";
			this.RootElement.ApplyShapeToControl = true;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "frmOCHDonorApprovalReject";
			((System.ComponentModel.ISupportInitialize)(this.CancelBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.OkBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.RejectReasonDropdown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
