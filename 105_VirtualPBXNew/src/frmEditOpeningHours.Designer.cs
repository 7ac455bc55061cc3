using System;
using System.Collections.Generic;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using Telerik.WinControls;
using Telerik.WinControls.Themes;
using Telerik.WinControls.UI;
using Telerik.WinControls.Data;

namespace VirtualPBXNew
{
	[DesignerGenerated()]
	public class frmEditOpeningHours : RadForm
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
		internal Telerik.WinControls.UI.RadGridView RadGridView1;
		internal Telerik.WinControls.UI.RadButton btnCancel;
		internal Telerik.WinControls.UI.RadButton btnOK;
		public System.Data.DataTable Dt;

		public List<System.Data.DataRow> Rows = new List<System.Data.DataRow>();

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			Telerik.WinControls.UI.GridViewDateTimeColumn dtFrom = new Telerik.WinControls.UI.GridViewDateTimeColumn();
			Telerik.WinControls.UI.GridViewDateTimeColumn dtTo = new Telerik.WinControls.UI.GridViewDateTimeColumn();
			Telerik.WinControls.UI.GridViewComboBoxColumn dtFromDay = new Telerik.WinControls.UI.GridViewComboBoxColumn();
			Telerik.WinControls.UI.GridViewComboBoxColumn dtToDay = new Telerik.WinControls.UI.GridViewComboBoxColumn();
			Telerik.WinControls.UI.GridViewTextBoxColumn dtComment = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			this.RadGridView1 = new Telerik.WinControls.UI.RadGridView();
			this.RadGridView1.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(MasterTemplate_CellEditorInitialized);
			this.btnCancel = new Telerik.WinControls.UI.RadButton();
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.btnOK = new Telerik.WinControls.UI.RadButton();
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			((System.ComponentModel.ISupportInitialize)this.RadGridView1).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.RadGridView1.MasterTemplate).BeginInit();
			this.SuspendLayout();
			//
			//RadGridView1
			//
			this.RadGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.RadGridView1.BackColor = System.Drawing.SystemColors.Control;
			this.RadGridView1.Cursor = System.Windows.Forms.Cursors.Default;
			this.RadGridView1.Font = new System.Drawing.Font("Segoe UI", 8.25f);
			this.RadGridView1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.RadGridView1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.RadGridView1.Location = new System.Drawing.Point(3, 2);
			//
			//
			//
			this.RadGridView1.MasterTemplate.AutoGenerateColumns = false;
			dtFrom.CustomFormat = "HH:mm";
			dtFrom.EditorType = Telerik.WinControls.UI.GridViewDateTimeEditorType.TimePicker;
			dtFrom.EnableExpressionEditor = true;
			dtFrom.FieldName = "From";
			dtFrom.Format = System.Windows.Forms.DateTimePickerFormat.Long;
			dtFrom.FormatString = "{0:t}";
			dtFrom.HeaderText = "From";
			dtFrom.Name = "From";
			dtFrom.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
			dtFrom.Width = 89;
			dtTo.CustomFormat = "HH:mm";
			dtTo.EditorType = Telerik.WinControls.UI.GridViewDateTimeEditorType.TimePicker;
			dtTo.EnableExpressionEditor = false;
			dtTo.FieldName = "To";
			dtTo.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			dtTo.FormatString = "{0:t}";
			dtTo.HeaderText = "To";
			dtTo.Name = "To";
			dtTo.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
			dtTo.Width = 88;
			dtFromDay.EnableExpressionEditor = false;
			dtFromDay.FieldName = "FromDay";
			dtFromDay.HeaderText = "FromDay";
			dtFromDay.Name = "FromDay";
			dtFromDay.Width = 116;
			dtToDay.EnableExpressionEditor = false;
			dtToDay.FieldName = "ToDay";
			dtToDay.HeaderText = "ToDay";
			dtToDay.Name = "ToDay";
			dtToDay.Width = 106;
			dtComment.EnableExpressionEditor = false;
			dtComment.FieldName = "Comment";
			dtComment.HeaderText = "Comment";
			dtComment.Name = "Comment";
			dtComment.Width = 176;
			this.RadGridView1.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {dtFrom,dtTo,dtFromDay,dtToDay,dtComment});
			this.RadGridView1.MasterTemplate.EnableGrouping = false;
			this.RadGridView1.Name = "RadGridView1";
			this.RadGridView1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.RadGridView1.ShowGroupPanel = false;
			this.RadGridView1.Size = new System.Drawing.Size(618, 276);
			this.RadGridView1.TabIndex = 0;
			this.RadGridView1.Text = "RadGridView1";
			//
			//btnCancel
			//
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.Location = new System.Drawing.Point(440, 288);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "Cancel";
			//
			//btnOK
			//
			this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOK.Location = new System.Drawing.Point(536, 288);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 8;
			this.btnOK.Text = "OK";
			//
			//frmEditOpeningHours
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(623, 323);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.RadGridView1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmEditOpeningHours";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "frmEditOpeningHours";
			((System.ComponentModel.ISupportInitialize)this.RadGridView1.MasterTemplate).EndInit();
			((System.ComponentModel.ISupportInitialize)this.RadGridView1).EndInit();
			this.Load += new System.EventHandler(this.frmEditOpeningHours_Load);
			this.Shown += new System.EventHandler(this.frmEditOpeningHours_Shown);
			this.ResumeLayout(false);
		}
		public frmEditOpeningHours()
		{
			InitializeComponent();
		}

		private void frmEditOpeningHours_Load(object sender, System.EventArgs e)
		{
			Dt = new System.Data.DataTable("OpeningHours");
			System.Data.DataColumn dc = Dt.Columns.Add("Id", typeof(int));
			dc.AutoIncrement = true;
			dc.Unique = true;
			dc.AutoIncrementSeed = 1L;
			dc.AutoIncrementStep = 1L;
			Dt.Columns.Add("IsNew", typeof(bool));
			Dt.Columns.Add("From", typeof(DateTime));
			Dt.Columns.Add("To", typeof(DateTime));
			Dt.Columns.Add("FromDay", typeof(string));

			Dt.Columns.Add("ToDay", typeof(string));
			Dt.Columns.Add("Comment", typeof(string));
			((GridViewComboBoxColumn)this.RadGridView1.Columns["FromDay"]).DataSource = new string[] { "", "mon", "tue", "wed", "thu", "fri", "sat", "sun" };
			((GridViewComboBoxColumn)this.RadGridView1.Columns["ToDay"]).DataSource = new string[] { "", "mon", "tue", "wed", "thu", "fri", "sat", "sun" };
			foreach (System.Data.DataRow sourceRow in Rows)
			{
				System.Data.DataRow row = Dt.NewRow();
				row["Id"] = sourceRow["Id"];
				row["IsNew"] = false;
				row["Comment"] = sourceRow["Comment"];
				row["From"] = new DateTime(2013, 1, 1, Conversions.ToInteger(NullValueControl(sourceRow["FromHour"])), Conversions.ToInteger(NullValueControl(sourceRow["FromMinute"])), 0);
				row["To"] = new DateTime(2013, 1, 1, Conversions.ToInteger(NullValueControl(sourceRow["ToHour"])), Conversions.ToInteger(NullValueControl(sourceRow["ToMinute"])), 0);
				row["FromDay"] = sourceRow["FromDay"];
				row["ToDay"] = sourceRow["ToDay"];
				Dt.Rows.Add(row);
			}
			Dt.AcceptChanges();
			this.RadGridView1.DataSource = Dt.DefaultView;
		}
		private void frmEditOpeningHours_Shown(object sender, System.EventArgs e)
		{
			ReadOnlyAccessControl.FormControlsEnabledState(this);
		}
		private object NullValueControl(object value)
		{

			if (value.Equals(DBNull.Value))
			{
				value = 0;
			}
			return value;
		}
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			RadGridView1.EndEdit();
			if (Dt.DefaultView.Count > 0 && !OpeningHoursNullValueControl())
			{
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
			}
		}
		private bool OpeningHoursNullValueControl()
		{
			bool isNull = false;
			foreach (GridViewRowInfo row in this.RadGridView1.Rows)
			{
				if ((row.Cells["From"].Value.Equals(DBNull.Value)) | (row.Cells["To"].Value.Equals(DBNull.Value)) | (row.Cells["ToDay"].Value.Equals(DBNull.Value)) | (row.Cells["FromDay"].Value.Equals(DBNull.Value)))
				{
					isNull = true;
					RadMessageBox.Show("Please fill the dates correctly!", "Opening Hours", MessageBoxButtons.OK, RadMessageIcon.Error);
					break;
				}
			}
			return isNull;
		}
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		private void MasterTemplate_CellEditorInitialized(object sender, GridViewCellEventArgs e)
		{
			DateTime dt = default(DateTime);
			Telerik.WinControls.UI.GridViewColumn column = e.Column;
			if (e.Column is Telerik.WinControls.UI.GridViewDateTimeColumn)
			{
				if ((e.Value != null) && !(e.Value.Equals(DBNull.Value)))
				{
					dt = Conversions.ToDate(e.Value);
				}
				else if (e.Value == null)
				{
					dt = DateAndTime.Now;
				}
				else if (string.IsNullOrEmpty(e.Value.ToString()))
				{
					dt = DateAndTime.Now;
				}
			}
			if (e.ActiveEditor is GridTimePickerEditor)
			{
				GridTimePickerEditor timePickerEditor = (GridTimePickerEditor)e.ActiveEditor;
				RadTimePickerElement timePickerElement = (RadTimePickerElement)timePickerEditor.EditorElement;
				timePickerElement.Format = "HH:mm";
				timePickerElement.Value = dt;
			}
		}
	}
}
