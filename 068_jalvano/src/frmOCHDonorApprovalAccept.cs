/*
 * A dialog that accepts, and may reschedule, one OCHDonorApproval row chosen by ID. The
 * constructor loads the row once to preset the date picker and the reason list. The picker's
 * change handler enables the reason list only while the picked date differs from the stored
 * WishDate. On OK the row is read again and its accept date, status, state and reschedule reason
 * are saved. The ddi table is then updated for the row's phone number and for each number range
 * listed in its Series column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using jalvano.RibbonClasses;
using jalvoTra;
using elbeLix;
using Telerik.WinControls.UI;

namespace jalvano {
	public class frmOCHDonorApprovalAccept : RadForm {
		private readonly int _rowID;
		/// <summary>
		/// Row read at construction, used only to preset the picker and to compute
		/// AcceptDateChanged; saving works on a freshly loaded copy.
		/// </summary>
		private readonly DataRow _selectedRow;

		private System.Windows.Forms.Label label1;
		private Telerik.WinControls.UI.RadButton CancelBtn;
		private Telerik.WinControls.UI.RadButton OkBtn;
		private Telerik.WinControls.UI.RadDateTimePicker AcceptDatePicker;
		private System.Windows.Forms.Label label2;
		private elbeLix.iRadDropDownList RescheduleReasonPicker;
		private System.ComponentModel.IContainer components = null;

		public frmOCHDonorApprovalAccept(int rowID) {
			_rowID = rowID;

			InitializeComponent();

			// Must run before SetDatePicker, because setting the picker's value raises
			// ValueChanged, whose handler reads _selectedRow through AcceptDateChanged.
			_selectedRow = GetRow(_rowID);

			InitRescheduleReasonPicker();
			SetDatePicker();
		}

		private void InitRescheduleReasonPicker() {
			var data = new List<Tuple<OCHDonorRescheduleReason, string>>();
			var reasons = new[] {
				OCHDonorRescheduleReason.DateMovedDueToExcessiveLoad, OCHDonorRescheduleReason.ContractPeriodIsViolated,
				OCHDonorRescheduleReason.TerminationPeriodIsViolated, OCHDonorRescheduleReason.TooEarly
			};
			foreach (OCHDonorRescheduleReason reason in reasons) {
				// The display text is the enum type name, a dot and the translated member name;
				// the enum value itself is the selected value that is cast to int on save.
				data.Add(new Tuple<OCHDonorRescheduleReason, string>(reason, reason.GetType().Name + "." + Translations.Translation.GetTranslation(reason.ToString())));
			}

			RescheduleReasonPicker.DataSource = data;
			RescheduleReasonPicker.DisplayMember = "item2";
			RescheduleReasonPicker.ValueMember = "item1";
		}

		private void SetDatePicker() {
			// With neither date stored, the default is tomorrow and MinDate stays at its designer
			// value. Otherwise MinDate is WishDate when stored, so an earlier date cannot be picked.
			if (_selectedRow.IsNull("WishDate") && _selectedRow.IsNull("AcceptDate")) {
				AcceptDatePicker.Value = DateTime.Now.AddDays(1).Date;
			}
			else {
				DateTime nextAcceptDate;
				if (_selectedRow.IsNull("AcceptDate")) {
					//Accept date is null so this is the first reschedule/accept of donor approve row
					nextAcceptDate = (DateTime) _selectedRow["WishDate"];
				}
				else {
					//Donor approval has already been rescheduled/accepted..
					nextAcceptDate = (DateTime) _selectedRow["AcceptDate"];
				}

				AcceptDatePicker.Value = nextAcceptDate;
				// Without a WishDate, MinDate stays at its designer value.
				if (!_selectedRow.IsNull("WishDate")) {
					AcceptDatePicker.MinDate = (DateTime) _selectedRow["WishDate"];
				}
			}
		}

		private void AcceptButton_Click(object sender, EventArgs e) {
			// A weekend date needs a Yes confirmation; No leaves the dialog open with nothing
			// saved.
			if (AcceptDatePicker.Value.DayOfWeek == DayOfWeek.Saturday || AcceptDatePicker.Value.DayOfWeek == DayOfWeek.Sunday) {
				string message = Translations.Translation.GetTranslation("You have selected a weekend to port the number, are you sure you want to continue?");
				string caption = Translations.Translation.GetTranslation("Weekend porting");
				var result = MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == DialogResult.No) {
					return;
				}
			}

			string query = "SELECT * FROM [OCHDonorApproval] WHERE [ID] = @ID";
			// The row is read again rather than reusing _selectedRow, so the saved changes apply
			// to the current database copy.
			DataTable donorApprovalTable = MDIMain.GetDataTable(query, "@ID", _rowID);

			var acceptDate = AcceptDatePicker.Value;
			// Times before 02:00 are pushed two hours forward: 00:00 minus 2 hours is 22:00 on the
			// previous day, so the days differ and the saved value becomes 02:00 on the picked
			// day, while 09:00 is kept as it is.
			if (acceptDate.AddHours(-2).Day != acceptDate.Day) {
				acceptDate = acceptDate.AddHours(2);
			}
			UpdateDonorApprovalRow(donorApprovalTable, acceptDate);
			// ToList forces the lazily yielded ranges before the update; with an empty Series only
			// the main number is updated.
			UpdateDDIStatus(donorApprovalTable.Rows[0]["PhoneNumber"].ToString(), GetSeries(donorApprovalTable).ToList()); 

			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// True only when a WishDate is stored and its date differs from the picked date; with no
		/// WishDate it is always false, so the reason list stays disabled and RescheduleReason is
		/// saved as null.
		/// </summary>
		private bool AcceptDateChanged => !_selectedRow.IsNull("WishDate") && ((DateTime) _selectedRow["WishDate"]).Date != AcceptDatePicker.Value.Date;

		private void UpdateDDIStatus(string mainNumber, IEnumerable<Tuple<string, string>> series) {
			StringBuilder queryBuilder = new StringBuilder(@"update ddi 
                    set PortType = 'MINUS',
                        LastEdit = @currentDate,
                        LastEditUser = @currentUser
                    where ddi = @mainNumber");

			List<string> paramNames = new List<string>();
			List<object> paramValues = new List<object>();

			paramNames.Add("@mainNumber");
			paramValues.Add(mainNumber);

			paramNames.Add("@currentDate");
			paramValues.Add(DateTime.UtcNow);

			paramNames.Add("@currentUser");
			paramValues.Add(Helper.Username);

			int i = 0;
			// Each range adds an OR clause with numbered parameters: for Series "100-199/300-399"
			// the clauses use @serieStart0/@serieEnd0 and @serieStart1/@serieEnd1.
			foreach (var serie in series) {
				queryBuilder.AppendFormat(" or ddi between @serieStart{0} and @serieEnd{0}", i);

				paramNames.Add("@serieStart" + i);
				paramNames.Add("@serieEnd" + i);

				paramValues.Add(serie.Item1);
				paramValues.Add(serie.Item2);

				i++;
			}

			// The call receives every parameter name first and then every value in the same order,
			// so names and values line up by position.
			List<object> finalParamaValues = new List<object>();
			finalParamaValues.AddRange(paramNames);
			finalParamaValues.AddRange(paramValues);

			MDIMain.ExecuteNonQuery(queryBuilder.ToString(), finalParamaValues.ToArray());
		}

		private void UpdateDonorApprovalRow(DataTable donorApprovalTable, DateTime acceptDate) {
			DataRow row = donorApprovalTable.Rows[0];
			row["AcceptDate"] = acceptDate;
			// Accepting writes Status 2 and State 2; the reject dialog writes State 3 instead.
			row["Status"] = 2;
			row["State"] = 2;

			if (AcceptDateChanged) {
				row["RescheduleReason"] = (int) RescheduleReasonPicker.SelectedValue;
			}
			else {
				row["RescheduleReason"] = System.DBNull.Value;
			}

			MDIMain.SaveDataTable(donorApprovalTable);
		}

		private void CancelButton_Click(object sender, EventArgs e) {
			DialogResult = DialogResult.Cancel;
		}

		private IEnumerable<Tuple<string, string>> GetSeries(DataTable donorApprovalTable) {
			DataRow row = donorApprovalTable.Rows[0];
			// Series holds '/'-separated ranges written start-end; blank pieces are skipped, and a
			// piece without '-' makes splitSerie[1] throw.
			var series = row["Series"].ToString().Split('/');
			foreach (var serie in series) {
				if (!string.IsNullOrWhiteSpace(serie)) {
					var splitSerie = serie.Split('-');
					yield return new Tuple<string, string>(splitSerie[0], splitSerie[1]);
				}
			}
		}

		private static DataRow GetRow(int rowID) {
			string query = "SELECT * FROM [OCHDonorApproval] WHERE [ID] = @ID";
			DataTable donorApproval = MDIMain.GetDataTable(query, "@ID", rowID);
			// Throws if no row has this ID, which also stops the constructor.
			return donorApproval.Rows[0];
		}

		private void AcceptDatePicker_ValueChanged(object sender, EventArgs e) {
			RescheduleReasonPicker.Enabled = AcceptDateChanged;
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.label1 = new System.Windows.Forms.Label();
			this.CancelBtn = new Telerik.WinControls.UI.RadButton();
			this.OkBtn = new Telerik.WinControls.UI.RadButton();
			this.AcceptDatePicker = new Telerik.WinControls.UI.RadDateTimePicker();
			this.label2 = new System.Windows.Forms.Label();
			this.RescheduleReasonPicker = new elbeLix.iRadDropDownList();
			((System.ComponentModel.ISupportInitialize)(this.CancelBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.OkBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AcceptDatePicker)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RescheduleReasonPicker)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(67, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Accept date";
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(234, 113);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(62, 24);
			this.CancelBtn.TabIndex = 17;
			this.CancelBtn.Text = "&Cancel";
			this.CancelBtn.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// OkBtn
			// 
			this.OkBtn.Location = new System.Drawing.Point(166, 113);
			this.OkBtn.Name = "OkBtn";
			this.OkBtn.Size = new System.Drawing.Size(62, 24);
			this.OkBtn.TabIndex = 16;
			this.OkBtn.Text = "&OK";
			this.OkBtn.Click += new System.EventHandler(this.AcceptButton_Click);
			// 
			// AcceptDatePicker
			// 
			this.AcceptDatePicker.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.AcceptDatePicker.CustomFormat = "dd-MM-yyyy";
			this.AcceptDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.AcceptDatePicker.Location = new System.Drawing.Point(12, 28);
			this.AcceptDatePicker.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.AcceptDatePicker.Name = "AcceptDatePicker";
			this.AcceptDatePicker.RootElement.ControlBounds = new System.Drawing.Rectangle(24, 28, 164, 20);
			this.AcceptDatePicker.RootElement.StretchVertically = true;
			this.AcceptDatePicker.Size = new System.Drawing.Size(284, 20);
			this.AcceptDatePicker.TabIndex = 1;
			this.AcceptDatePicker.TabStop = false;
			this.AcceptDatePicker.Text = "15-07-2015";
			this.AcceptDatePicker.Value = new System.DateTime(2015, 7, 15, 0, 0, 0, 0);
			this.AcceptDatePicker.ValueChanged += new System.EventHandler(this.AcceptDatePicker_ValueChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 51);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(133, 13);
			this.label2.TabIndex = 18;
			this.label2.Text = "Reason for rescheduling";
			// 
			// RescheduleReasonPicker
			// 
			this.RescheduleReasonPicker.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.RescheduleReasonPicker.DropDownAnimationEnabled = true;
			this.RescheduleReasonPicker.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
			this.RescheduleReasonPicker.EnableMouseWheel = false;
			this.RescheduleReasonPicker.Location = new System.Drawing.Point(12, 67);
			this.RescheduleReasonPicker.MinimumSize = new System.Drawing.Size(45, 20);
			this.RescheduleReasonPicker.Name = "RescheduleReasonPicker";
			this.RescheduleReasonPicker.Size = new System.Drawing.Size(284, 20);
			this.RescheduleReasonPicker.TabIndex = 149;
			// 
			// frmOCHDonorApprovalAccept
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(308, 149);
			this.Controls.Add(this.RescheduleReasonPicker);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.AcceptDatePicker);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OkBtn);
			this.Controls.Add(this.label1);
			this.Name = "frmOCHDonorApprovalAccept";
			this.RootElement.ApplyShapeToControl = true;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "frmOCHDonorApprovalAccept";
			((System.ComponentModel.ISupportInitialize)(this.CancelBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.OkBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AcceptDatePicker)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.RescheduleReasonPicker)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
