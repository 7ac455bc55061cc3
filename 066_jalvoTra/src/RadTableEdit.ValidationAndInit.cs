/*
 * Grid-editing user control code for validating edits before they are saved, clearing sound files,
 * and setting up the grid. IsJScriptRulesValid checks script rule results for the first table of a
 * changed DataSet, asks the user about warnings that can be confirmed, and otherwise sets error
 * text on grid rows and shows one summary dialog. RowstValidator runs the program's row hook and
 * stops at the first failing row. Both find grid rows by casting the "ID" cell to Int32.
 * InitializeComponent builds the grid and wires its handlers, and EditClickedColumnExpression
 * edits the clicked column's bottom summary expression through a temporary hidden column.
 */
using JavaScriptValidation.Domain;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Translations;
using WebOrderModel;
using GridAggregateFunction = Telerik.WinControls.UI.GridAggregateFunction;
using MessageBox = Telerik.WinControls.RadMessageBox;

namespace jalvoTra
{
	public partial class RadTableEdit : ipOfficeUserControl
	{		
		/// <summary>
		/// Converts between packed Int32 ARGB values and Color, forcing alpha to 255 both ways, so
		/// 0x00FF0000 becomes opaque red.
		/// </summary>
		private class ToColorConverter : System.ComponentModel.TypeConverter
		{
			public override Boolean CanConvertTo(
			   System.ComponentModel.ITypeDescriptorContext context,
			   Type destinationType)
			{
				return destinationType == typeof(Color);
			}

			public override object ConvertTo(
			   System.ComponentModel.ITypeDescriptorContext context,
			   System.Globalization.CultureInfo culture,
			   object value,
			   Type destinationType)
			{
				Int32 backColor = (Int32)value;
				return Color.FromArgb(255, Color.FromArgb(backColor));
			}


			// From color to integer
			public override Boolean CanConvertFrom(
			   System.ComponentModel.ITypeDescriptorContext context,
			   Type sourceType)
			{
				return sourceType == typeof(Color);
			}

			public override object ConvertFrom(
			   System.ComponentModel.ITypeDescriptorContext context,
			   System.Globalization.CultureInfo culture,
			   object value)
			{
				Color backColor = (Color)value;
				// An opaque color packs with its top bit set, so opaque red returns -65536.
				return Color.FromArgb(255, backColor).ToArgb();
			}

		}

		private Boolean IsJScriptRulesValid(DataSet dsChanged, RadGridView dtg, String caption)
		{
			var jscriptRules = Helper.JScript.GetJScriptCheckingResult(dsChanged.Tables[0]);
			// Error text on every row is cleared first, even when there are no results, so errors
			// from an earlier save attempt do not linger.
			dtg.Rows.ToList().ForEach(r => r.ErrorText = String.Empty);
			if (jscriptRules == null || jscriptRules.Count == 0)
				return true;
			// Counts confirm-type results that need no further prompt.
			var confimated = 0;

			foreach (var item in jscriptRules)
			{
				var rowInfo = dtg.Rows.FirstOrDefault(m => (Int32)m.Cells["ID"].Value == item.RowId);
				if (rowInfo != null && item.IsConfirm)
				{
					String tag = rowInfo.Tag != null ? rowInfo.Tag.ToString() : String.Empty;
					// Rows with negative IDs count as confirmed without a prompt.
					if (item.RowId < 0)
					{
						++confimated;
						continue;
					}
					if (tag == "Confirmed")
					{
						++confimated;
						continue;
					}

					String errorMessage = item.ErrorMessage;
					// Only the first confirm result not yet confirmed prompts. Yes accepts every
					// confirm result and leaves the loop, and No cancels the save.
					DialogResult dr = MessageBox.Show(Translation.GetTranslation(errorMessage), Translation.GetTranslation("Warning !"), MessageBoxButtons.YesNo, Telerik.WinControls.RadMessageIcon.Question);
					if (dr == DialogResult.Yes)
					{
						confimated = jscriptRules.Where(m => m.IsConfirm).ToList().Count;
						break;
					}
					else
					{
						return false;
					}
				}
			}

			// Falls short when a confirm result's row is not in the grid. For example, with two
			// confirm results where one row is missing, the count is 1 < 2, and the method returns
			// false with no message.
			if (confimated < jscriptRules.Where(m => m.IsConfirm).ToList().Count)
				return false;

			// Returns true only when all results are confirmed confirm results. If any other
			// result exists, every result, confirm ones included, is listed below.
			if (confimated == jscriptRules.Count)
			{
				return true;
			}

			// The set merges identical messages from different rows into one dialog entry.
			var errors = new HashSet<String>();
			foreach (var result in jscriptRules)
			{
				var sRuleName = Translation.GetTranslation("Column Name");
				var sErrorMessage = Translation.GetTranslation("Error Message");
				sRuleName = String.Format("{0} : {1}", sRuleName, Translation.GetTranslation(result.ColumnName));

				sErrorMessage = sRuleName + Environment.NewLine + String.Format("{0} : {1}", sErrorMessage, Translation.GetTranslation(result.ErrorMessage));
				GridViewRowInfo row = dtg.Rows.Where(m => (Int32)m.Cells["ID"].Value == result.RowId).FirstOrDefault();
				if (row != null)
					row.ErrorText = sErrorMessage;
				errors.Add(sErrorMessage);
			}

			var strError = string.Format("{0}:{1}{2}", Translation.GetTranslation("There are some validation errors , please fix it before save"),
				Environment.NewLine + Environment.NewLine, String.Join(Environment.NewLine + Environment.NewLine,
				errors));
			MessageBox.Show(strError, caption, MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
			return false;
		}

		void DeleteAllSoundFilesInExtension(List<string> ExtList, int CompanyID, int ProgramID)
		{
			DataSet SavedDataset = new DataSet("Sounds");
			ExtList.ForEach(ext =>
			{
				// The query runs once per extension, and each result is merged into one dataset.
				DataTable temp = MDIMain.GetDataTable("SELECT * FROM PBXData.dbo.SoundFiles WHERE Company = @CompanyID AND Extension = @Extension", "@CompanyID", "@Extension", CompanyID, ext);
				temp.TableName = "SoundFiles";
				if (temp != null && temp.Rows.Count > 0)
				{
					foreach (DataRow row in temp.Rows)
					{
						// Rows are not removed from the DataSet. Instead, their content is
						// replaced with fixed bytes and the ToBeDeleted flag is set before they
						// are saved.
						row["FileContent"] = System.Text.Encoding.ASCII.GetBytes("Remove this sound file");
						row["ToBeDeleted"] = true;
					}
					SavedDataset.Merge(temp);
				}
			});

			// When no extension returned rows, no table was merged, so nothing is saved.
			if (SavedDataset.Tables.Count > 0)
			{
				MDIMain.SaveDataSet(ProgramID, SavedDataset);
			}

		}

		private Boolean RowstValidator(Rad3Program radProgram, DataSet dsChanged, RadGridView dtg)
		{
			// Deleted rows are skipped because their current values cannot be read.
			foreach (DataRow row in dsChanged.Tables[0].Rows.Cast<DataRow>().Where(x => x.RowState != DataRowState.Deleted))
			{
				// The first failing row gets the translated message and becomes current and
				// selected.
				RowValidatorResult radRowValidator = radProgram.OnRowValidator(row);
				if (radRowValidator != null && radRowValidator.Failed)
				{
					var rowInfo = dtg.Rows.FirstOrDefault(dr => (Int32)dr.Cells["ID"].Value == row.Field<Int32>("ID"));
					rowInfo.ErrorText = Translation.GetTranslation(radRowValidator.ErrorMessage);
					rowInfo.IsCurrent = true;
					rowInfo.IsSelected = true;

					return false;
				}
			}

			return true;
		}
		private void RadGridView1_CopyingCellClipboardContent(System.Object sender, Telerik.WinControls.UI.GridViewCellValueEventArgs e)
		{
			RadGridView dtg = sender as RadGridView;
			if (dtg != null && dtg.CurrentCell != null)
			{
				if (dtg.CurrentCell.ColumnInfo == e.Column && dtg.CurrentCell == e.Value)
				{
				}
			}
		}

		/// <summary>
		/// References, the timer and data are cleaned even when disposing is false, before designer
		/// components are released.
		/// </summary>
		protected override void Dispose(Boolean disposing)
		{
			CleanReferences();
			StopTimer();
			CleanData();
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
			this.RadGridView1 = new Telerik.WinControls.UI.RadGridView();
			((System.ComponentModel.ISupportInitialize)(this.RadGridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RadGridView1.MasterTemplate)).BeginInit();
			this.SuspendLayout();
			// 
			// RadGridView1
			// 
			this.RadGridView1.AutoGenerateHierarchy = true;
			this.RadGridView1.AutoSizeRows = true;
			this.RadGridView1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(240)))), ((int)(((byte)(249)))));
			this.RadGridView1.ColumnChooserSortOrder = Telerik.WinControls.UI.RadSortOrder.Ascending;
			this.RadGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.RadGridView1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.RadGridView1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.RadGridView1.Location = new System.Drawing.Point(0, 0);
			// 
			// RadGridView1
			// 
			this.RadGridView1.MasterTemplate.AllowAddNewRow = false;
			this.RadGridView1.MasterTemplate.MultiSelect = true;
			this.RadGridView1.MasterTemplate.ViewDefinition = tableViewDefinition1;
			this.RadGridView1.Name = "RadGridView1";
			this.RadGridView1.ReadOnly = true;
			this.RadGridView1.ShowGroupPanel = false;
			this.RadGridView1.Size = new System.Drawing.Size(1069, 539);
			this.RadGridView1.TabIndex = 1;
			this.RadGridView1.RowFormatting += new Telerik.WinControls.UI.RowFormattingEventHandler(this.RadGridView1_RowFormatting);
			this.RadGridView1.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.RadGridView1_CellFormatting);
			this.RadGridView1.ViewCellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.RadGridView1_ViewCellFormatting);
			this.RadGridView1.CellBeginEdit += new Telerik.WinControls.UI.GridViewCellCancelEventHandler(this.RadGridView1_CellBeginEdit);
			this.RadGridView1.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.RadGridView1_CellEditorInitialized);
			this.RadGridView1.ValueChanged += new System.EventHandler(this.RadGridView1_ValueChanged);
			this.RadGridView1.CurrentCellChanged += new Telerik.WinControls.UI.CurrentCellChangedEventHandler(this.RadGridView1_CurrentCellChanged);
			this.RadGridView1.CurrentRowChanged += new Telerik.WinControls.UI.CurrentRowChangedEventHandler(this.RadGridView1_CurrentRowChanged);
			this.RadGridView1.SelectionChanged += new System.EventHandler(this.RadGridView1_SelectionChanged);
			this.RadGridView1.ChildViewExpanding += new Telerik.WinControls.UI.ChildViewExpandingEventHandler(this.RadGridView1_ChildViewExpanding);
			this.RadGridView1.UserAddingRow += new Telerik.WinControls.UI.GridViewRowCancelEventHandler(this.RadGridView1_UserAddingRow);
			this.RadGridView1.UserAddedRow += new Telerik.WinControls.UI.GridViewRowEventHandler(this.RadGridView1_UserAddedRow);
			this.RadGridView1.UserDeletingRow += new Telerik.WinControls.UI.GridViewRowCancelEventHandler(this.RadGridView1_UserDeletingRow);
			this.RadGridView1.UserDeletedRow += new Telerik.WinControls.UI.GridViewRowEventHandler(this.RadGridView1_UserDeletedRow);
			this.RadGridView1.CellDoubleClick += new Telerik.WinControls.UI.GridViewCellEventHandler(this.RadGridView1_CellDoubleClick);
			this.RadGridView1.CellValueChanged += new Telerik.WinControls.UI.GridViewCellEventHandler(this.RadGridView1_CellValueChanged);
			this.RadGridView1.CommandCellClick += new Telerik.WinControls.UI.CommandCellClickEventHandler(this.RadGridView1_CommandCellClick);
			this.RadGridView1.GroupSummaryEvaluate += new Telerik.WinControls.UI.GroupSummaryEvaluateEventHandler(this.RadGridView1_GroupSummaryEvaluate);
			this.RadGridView1.ContextMenuOpening += new Telerik.WinControls.UI.ContextMenuOpeningEventHandler(this.RadGridView1_ContextMenuOpening);
			this.RadGridView1.CustomFiltering += new Telerik.WinControls.UI.GridViewCustomFilteringEventHandler(this.RadGridView1_CustomFiltering);
			this.RadGridView1.GroupByChanged += new Telerik.WinControls.UI.GridViewCollectionChangedEventHandler(this.RadGridView1_GroupByChanged);
			this.RadGridView1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.RadGridView1_KeyPress);
			this.RadGridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RadGridView1_MouseDown);
			// 
			// RadTableEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.RadGridView1);
			this.Name = "RadTableEdit";
			this.Size = new System.Drawing.Size(1069, 539);
			((System.ComponentModel.ISupportInitialize)(this.RadGridView1.MasterTemplate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.RadGridView1)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Links a grid template to its data, program and parent entry for nested templates.
		/// </summary>
		private class TableDataGridViewTemplate
		{
			internal MyTableEditData data;
			internal Telerik.WinControls.UI.GridViewTemplate template;
			internal MyjalvoTraSystem program;
			internal TableDataGridViewTemplate parent;
		}

		bool IsClickedColumnExpressionSummary(GridViewSummaryItem s) => s.Name == clickedColumn.Name && !string.IsNullOrWhiteSpace(s.AggregateExpression);

		/// <summary>
		/// The expression editor needs a column, so a hidden column is added and seeded with the
		/// clicked column's expression from the first bottom summary row, or null if there is none.
		/// It is removed whatever the dialog result. OK stores the expression as the column total
		/// with no aggregate function.
		/// </summary>
		void EditClickedColumnExpression(object se, EventArgs ev)
		{
			var col = new GridViewTextBoxColumn
			{
				Name = "expression",
				HeaderText = clickedColumn.HeaderText,
				Width = 150,
				IsVisible = false,
				EnableExpressionEditor = true
			};
			RadGridView1.Columns.Add(col);
			col.Expression = RadGridView1.SummaryRowsBottom.FirstOrDefault()
				?.FirstOrDefault(s => s.Name == clickedColumn.Name)?.AggregateExpression;
			var dlg = new CustomRadExpressionEditorForm(col);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				RadGridLayoutManager.SetColumnTotal(RadGridView1, clickedColumn.Name, GridAggregateFunction.None, clickedColumn, col.Expression);
			}
			RadGridView1.Columns.Remove(col);
		}

		private class CustomRadExpressionEditorForm : Telerik.WinControls.UI.RadExpressionEditorForm
		{
			public CustomRadExpressionEditorForm(GridViewDataColumn col) : base(col)
			{ }
		}
	}
}
