/*
 * Shows one data row as a top-down stack of editor items, one item per visible column, and builds
 * and caches one page per table name. SetTable has to run first, because setting CurrentRow,
 * UpdateData and UpdateDataValueFilters all walk the current page's items. Setting CurrentRow
 * refilters every item's combo view for the new row and then pushes the row into every item. Both
 * passes run through StopComboValueChanged, whose flag makes UpdateDataValueFilters return early
 * while a pass is running. The file helpers work on a column that has a matching
 * "_ERPAttachedFileID" column, or else on a byte[] column.
 */
namespace jalvoTra
{
	using elbeLix;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.Data;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;
	using WebOrderModel;
	using Telerik.WinControls;
	using Telerik.WinControls.UI;
	using jalvoTra.RadDetailOrder;

	public class RadDetailView : ipOfficeUserControl
	{
		/// <summary>
		/// Created on first read of ColumnOrder; after that the same instance serves every table.
		/// </summary>
		private RadDetailViewOrder _order = null;
		public bool IsNewRow { get; set; }
		RadDetailViewOrder ColumnOrder
		{
			get
			{
				if (_order == null)
				{
					_order = new RadDetailViewOrder();
				}
				return _order;
			}
		}

		/// <summary>
		/// Keyed by table name; SetTable builds a page once and reuses it when that table comes
		/// back, and DisposeMe tears every page down.
		/// </summary>
		internal Dictionary<string, RadDetailViewPage> pages = new Dictionary<string, RadDetailViewPage>();
		internal RadDetailViewPage currentpage = null;
		DataRow _CurrentRow = null;
		/// <summary>
		/// True only while an action assigned to StopComboValueChanged runs; UpdateDataValueFilters
		/// checks it to avoid refiltering while items are being updated.
		/// </summary>
		bool bStopComboValueChanged = false;

		/// <summary>
		/// Starts empty, so the first SetTable call with a named table always builds or selects a
		/// page.
		/// </summary>
		string tablename = string.Empty;

		private System.ComponentModel.IContainer components = null;

		public void ScrollpanelPerformScrollToPosition(Point location)
		{
			if(currentpage != null)
				currentpage.scrollpanel.VerticalScrollbar.PerformScrollTo(location);
		}

		public RadDetailView()
		{
			InitializeComponent();
			this.HandleCreated += RadDetailView_HandleCreated;
		}

		/// <summary>
		/// Replaces whatever was added before the handle existed, for example by AddControl, with
		/// the current page's scroll panel.
		/// </summary>
		private void RadDetailView_HandleCreated(object sender, EventArgs e)
		{
			this.Controls.Clear();
			if(currentpage !=  null)
				this.Controls.Add(currentpage.scrollpanel);
		}

		/// <summary>
		/// Write-only property: assigning a lambda runs it at once with the flag raised, and the
		/// finally lowers the flag even if the lambda throws.
		/// </summary>
		Action StopComboValueChanged
		{
			set
			{
				try
				{
					bStopComboValueChanged = true;
					value();
				}
				finally
				{
					bStopComboValueChanged = false;
				}
			}
		}
			
		internal DataRow CurrentRow
		{
			get
			{
				return _CurrentRow;
			}
			set
			{
				// Compared by reference, so assigning the same row again refreshes nothing;
				// filters are updated before SetRow so each combo's view already fits the new row
				// when its value is set.
				if (_CurrentRow != value)
				{
					_CurrentRow = value;
					UpdateDataValueFilters(value);
					
					
					StopComboValueChanged = () =>
					{
						foreach (RadDetailViewItem item in currentpage.Items)
						{
							item.SetRow(value);
						}
					};
				}
			}
		}

		internal void SetTable(MyTableEditData data)
		{
			// Same table as now: the page stays as it is and is not rebuilt.
			if(tablename.Equals(data.DataSource.TableName)) return;
			tablename = data.DataSource.TableName;
			try
			{
				this.Visible = false; //Skjul laden synes vi bliver hængende når vi skifter tabel...
				if(!pages.ContainsKey(tablename))
				{
					var page = new RadDetailViewPage();
					pages[tablename] = page;
					page.scrollpanel = new RadScrollablePanel() { Dock = System.Windows.Forms.DockStyle.Fill, HorizontalScrollBarState = ScrollState.AlwaysHide};
					page.flowlayout = new FlowLayoutPanel() {AutoSize=true ,  FlowDirection = System.Windows.Forms.FlowDirection.TopDown, AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink, Left = 0, Top= 0 };
					page.scrollpanel.Controls.Add(page.flowlayout);

					// Combo column names are trimmed in place and stored lower-cased, so
					// AddDetailViewItem finds them whatever their case; a later combo with the
					// same name replaces an earlier one.
					Dictionary<string, MyjalvoTraCombo> hCombo = new Dictionary<string, MyjalvoTraCombo>();
					if (data.Combos != null)
					{
						foreach (MyjalvoTraCombo combo in data.Combos)
						{
							combo.ColumnName = combo.ColumnName.Trim();
							combo.SQLName = combo.SQLName.Trim();
							hCombo[combo.ColumnName.ToLower()] = combo;
						}
					}

					// Deletes matching rows from the FunctionID combo source before any item takes
					// that table as its data source.
					if (tablename == "Functions_Employee")
					{
						var rows = data.ComboSources.Tables["FunctionID"].Select("ID = 70");
						foreach (var row in rows)
						{
							row.Delete();
						}
					}

					// Entries are lower-cased and trimmed and compared against lower-cased column
					// names; for example, HiddenColumns " Foo, Bar" gives "foo" and "bar".
					List<string> hiddenList = new List<string>();
					if(program.HiddenColumns != null)
						hiddenList.AddRange(program.HiddenColumns.ToLower().Split(',').Select(s => s.Trim()).ToArray());
					hiddenList.Add("attachfilecount"); //Hack fordi vi ikke har et datalag der kan skelne på delete og hidden...
					hiddenList.Add("notecount"); //Hack fordi vi ikke har et datalag der kan skelne på delete og hidden...
					hiddenList.Add("menuicondata"); //Hack fordi vi ikke har et datalag der kan skelne på delete og hidden...
					hiddenList.Add("imagedata"); //Hack fordi vi ikke har et datalag der kan skelne på delete og hidden...
          hiddenList.Add("serviceclosed"); //Hack fordi vi ikke har et datalag der kan skelne på delete og hidden...
					// A missing setting counts as false, so wloperatorid (and company below) stay
					// hidden unless the flag is explicitly true.
					if (!RadProgram.program.NoWhiteLabelFilter.GetValueOrDefault(false))
						hiddenList.Add("wloperatorid"); //Hack fordi vi ikke har et datalag der kan skelne på delete og hidden...
					if (!RadProgram.program.NoCompanyFilter.GetValueOrDefault(false))
						hiddenList.Add("company"); //Hack fordi vi ikke har et datalag der kan skelne på delete og hidden...
					// For a child table the foreign key to the parent row gets no editor.
					if (data.MyParent != null)
						hiddenList.Add(data.ForeignKey.ToLower());

					// tabindex only grows for items actually added, so tab order has no gaps; for
					// columns A, hidden B, C, the editors get 0 and 1.
					var enumerableOfTableOrdering = ColumnOrder.ReOrderColumns(data.DataSource);
					int tabindex = 0;
					foreach (var colName in enumerableOfTableOrdering)
					{
						var col = data.DataSource.Columns[colName];
						AddDetailViewItem(col, hiddenList, hCombo, data, page, ref tabindex);
					}
				}
				// Both a new page and a cached page end up shown here.
				currentpage = pages[tablename];
				this.Controls.Clear();
				this.Controls.Add(currentpage.scrollpanel);
			}
			finally
			{
				this.Visible = true;
			}
		}

		/// <summary>
		/// The ID check is case-sensitive ("ID" or "Id" only) and skips the column unless ShowIDs
		/// is true; RowVersion, hidden columns and names ending in "_ERPAttachedFileID" or "_combo"
		/// get no item.
		/// </summary>
		private void AddDetailViewItem(DataColumn col, IEnumerable<string> hiddenList, Dictionary<string, MyjalvoTraCombo> hCombo, MyTableEditData data, RadDetailViewPage page, ref int tabindex)
		{
			string colName = col.ColumnName;
			if (colName.Equals("ID") || colName.Equals("Id"))
			{
				if(!program.ShowIDs.HasValue || ! program.ShowIDs.Value)
				{
					return;
				}
			}
			if (colName == "RowVersion")
			{

			}
			else if (!hiddenList.Contains(colName.ToLower()))
			{
				if (!colName.EndsWith("_ERPAttachedFileID") && !colName.EndsWith("_combo"))
				{
					RadDetailViewItem item = new RadDetailViewItem();
					item.IsNewRow = IsNewRow;
					item.rad3program = RadProgram;
					item.detailView = this;
					if (hCombo.ContainsKey(colName.ToLower()))
					{
						item.Combo = hCombo[colName.ToLower()];
						// The combo's data table is looked up in ComboSources by the combo's own
						// trimmed ColumnName.
						item.Datasource = data.ComboSources.Tables[hCombo[colName.ToLower()].ColumnName];
					}
					// Only string columns can be multi-line, whatever the type metadata says.
					item.IsMultiLine = (col.DataType == typeof(string)) && Helper.IsMultiLine(data.DataTypes, colName);
					item.IsNullable = Helper.ColumnAllowDBNull(data.DataTypes, colName);
					item.DataType = Helper.GetDataType(data.DataTypes, colName);
					// Registers ItemValueChangedEvent as the callback for this item's value
					// changes.
					item.SetColumn(col, ItemValueChangedEvent);
					item.TabIndex = tabindex++;
					page.Items.Add(item);
					page.flowlayout.Controls.Add(item);
					item.Padding = new System.Windows.Forms.Padding(0);
					item.Margin = new System.Windows.Forms.Padding(0, 1, 1, 0);
				}
			}
		}

		/// <summary>
		/// Reacts only when StateID on SIPExtensions becomes "Mobil bruger": it takes the mobile
		/// start number for the company, asks for the next free extension from there, writes it
		/// into the row's Extension column and refreshes that item.
		/// </summary>
		void ItemValueChangedEvent(string tableName, string column, object newValue)
		{
			if (tablename == "SIPExtensions" && column == "StateID" && (newValue as string) == "Mobil bruger")
			{
				var extensionitem = pages[tablename].Items.Where(x => x.Column.ColumnName == "Extension").FirstOrDefault();
				int iMobilextension = MDIMain.GetExtensionStartNo("SIPMobileExtensions", Helper.company.Id, false);
				iMobilextension = MDIMain.GetNextFreeExtension(Helper.company.Id, iMobilextension, "XXX");
				this.CurrentRow[extensionitem.Column.ColumnName] = iMobilextension;
				extensionitem.SetRow(this.CurrentRow);
			}
		}

		/// <summary>
		/// A new, still detached row focuses the first item without a default value; an existing
		/// row focuses the first item. Any exception, such as no row or an empty page, is caught
		/// and focus stays on the control.
		/// </summary>
		internal void SetFocusToFirstControl()
		{
			this.Focus();
			try
			{
				if (CurrentRow.RowState == DataRowState.Detached)
				{
					foreach (var itemcontrol in currentpage.Items)
					{
						if (!itemcontrol.hasDefaultValue())
						{
							itemcontrol.Focus();
							break;
						}
					}
				}
				else
					currentpage.Items[0].Focus();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Does nothing when read-only. An attached-file column is saved at once through OnSave
		/// after a successful upload; a byte[] column only marks HasChanges and is saved later;
		/// other column types are ignored.
		/// </summary>
		internal void UploadFile(string fieldname)
		{
			if (RadProgram.program.ReadOnly)
				return;
			if (CurrentRow.Table.Columns.Contains(fieldname + "_ERPAttachedFileID"))
			{
				if (Helper.UploadFile(CurrentRow, fieldname))
				{
					RadProgram.MdiChild.OnSave();
				}
			}
			else if (CurrentRow.Table.Columns[fieldname].DataType == typeof(byte[]))
			{
				var filename = Helper.OpenFileDialog(fieldname, "All files (*.*)|*.*",null);
				if (filename != null)
				{
					CurrentRow[fieldname] = System.IO.File.ReadAllBytes(filename);
					RadProgram.MdiChild.HasChanges = true;
				}
			}
		}

		internal void ClearFile(string fieldname)
		{
			if (RadProgram.program.ReadOnly)
				return;
			string sKey = fieldname + "_ERPAttachedFileID";
			if (CurrentRow.Table.Columns.Contains(sKey))
			{
				// The id is read before the columns are cleared; the stored file is deleted only
				// after OnSave has stored the row without it.
				int? attachedfileid = CurrentRow.IsNull(sKey) ? (int?)null : (int)CurrentRow[sKey];
				CurrentRow[sKey] = DBNull.Value;
				CurrentRow[fieldname] = DBNull.Value;
				RadProgram.MdiChild.OnSave();
				if (attachedfileid.HasValue)
					Helper.DeleteFile(attachedfileid.Value);
			}
			else if (CurrentRow.Table.Columns[fieldname].DataType == typeof(byte[]))
			{
				CurrentRow[fieldname] = DBNull.Value;
				RadProgram.MdiChild.HasChanges = true;
			}
		}

		internal void DownloadFile(string fieldname)
		{
			// The row's own Company, when that column exists and is set, replaces the logged-in
			// company for download paths.
			int CompanyId = Helper.company.Id;
			
			if (CurrentRow.Table.Columns.Contains("Company"))
				if (!CurrentRow.IsNull("Company"))
					 CompanyId = (int) CurrentRow["Company"];
			

			string sKey = fieldname + "_ERPAttachedFileID";
			if (CurrentRow.Table.Columns.Contains(fieldname) && CurrentRow.Table.Columns.Contains(sKey))
			{
				if (!CurrentRow.IsNull(sKey))
				{
					string path = Helper.DownloadFile((int)CurrentRow[sKey], CompanyId,"", "jalvoTraAttachedFiles");
					if (path != null)
						System.Diagnostics.Process.Start(path);
					else
						RadMessageBox.Show(Translations.Translation.GetTranslation("Cannot download file"), System.Windows.Forms.Form.ActiveForm.Text, System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Info );
				}
			}
			else if (!CurrentRow.IsNull(fieldname) && CurrentRow.Table.Columns[fieldname].DataType == typeof(byte[]))
			{
				// Column lookup by name ignores case, so a byte[] column "LogoBytes" takes its
				// file name from a string column "logo" when there is no FileName column.
				string lowername = fieldname.ToLower().Replace("bytes", "");
				string name = fieldname;
				if (CurrentRow.Table.Columns.Contains("FileName"))
				{
					name = CurrentRow["FileName"].ToString();
				}
				else if (CurrentRow.Table.Columns.Contains(lowername))
					if (CurrentRow.Table.Columns[lowername].DataType == typeof(string))
						name = CurrentRow[lowername].ToString();
				
				string path = Helper.GetTempFileNameForCompany(CompanyId,name);
				if (!CurrentRow.IsNull(fieldname))
				{
					// Arrays under 5000 bytes are written directly; larger ones are read again
					// from the table by the row's Id and that value is written instead.
					if (((byte[])CurrentRow[fieldname]).Length < 5000)
						System.IO.File.WriteAllBytes(path, (byte[])CurrentRow[fieldname]);
					else
					{
						//Hack fordi denne kolonne er sat Small...
						var sql = "select [" + fieldname.Replace("]", "]]") + "] from  " + program.TableNameforSQL(CurrentRow.Table.TableName) + " with (nolock) where Id = " + CurrentRow["Id"].ToString();
						System.IO.File.WriteAllBytes(path, (byte[])MDIMain.GetDataTable(sql).Rows[0][fieldname]);
					}
					System.Diagnostics.Process.Start(path);
				}
			}

		}

		/// <summary>
		/// Matches the field name without regard to case and stops at the first match; only
		/// AccessLevelID triggers an action.
		/// </summary>
		internal void HandleButtonClick(string fieldname)
		{
			if (this.currentpage != null)
			{
				foreach (var item in this.currentpage.Items)
					if (item.Column.ColumnName.ToLower().Equals(fieldname.ToLower()))
					{
						//Hack fordi forventer noget speciel clickrelated...
						if (item.Column.ColumnName.Equals("AccessLevelID"))
						{
							item.HandleAccessLevelClick();
						}
						return; //valgt vi fandt den derfor avslutter lop
					}
			}
		}

		/// <summary>
		/// Clears the current page and row references and unhooks HandleCreated, then disposes
		/// every item of every page and empties its panels, and only then disposes the control
		/// itself.
		/// </summary>
		internal void DisposeMe()
		{
			this.Visible = false;
			currentpage = null;
			this.RadProgram = null;
			this.HandleCreated -= RadDetailView_HandleCreated;
			_CurrentRow = null;
			foreach (var page in pages.Values)
			{
				foreach (var item in page.Items)
				{
					item.DisposeMe();
				}
				page.Items.Clear();
				if (page.flowlayout != null)
				{
					page.scrollpanel.Controls.Clear();
					page.flowlayout.Controls.Clear();
					page.scrollpanel = null;
					page.flowlayout = null;
				}
			}
			base.Dispose();
			this.Controls.Clear();
		}
	
		internal void UpdateData()
		{
			foreach (var item in currentpage.Items)
				item.UpdateData();
		}

		/// <summary>
		/// Shows the given panel filled in place of all content; a later HandleCreated puts the
		/// current page back if one exists.
		/// </summary>
		public void AddControl(FlowLayoutPanel panel)
		{
			panel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            panel.Left = 0;
            panel.Top = 0;
			panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Controls.Clear();
			this.Controls.Add(panel);
		}

		/// <summary>
		/// Returns at once if a StopComboValueChanged action is already running, for example when
		/// an item's SetRow leads back here.
		/// </summary>
		public void UpdateDataValueFilters(DataRow row)
		{
			if (bStopComboValueChanged)
				return;
			StopComboValueChanged = () =>
			{
				foreach (RadDetailViewItem itemcontrol in currentpage.Items)
				{
					itemcontrol.UpdateDataViewFilter(row);
				}
			};
		}

		//Pga den så er vi nød til at opdatere combo sourcen på de columner der har dette table liggende...
		internal void UpdateComboSource(MyjalvoTraCombo combo, DataTable dataTable)
		{
			if(currentpage != null)
			{
				foreach (RadDetailViewItem itemcontrol in currentpage.Items)
					itemcontrol.UpdateComboSource(combo, dataTable);
			}
		}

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
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "RadDetailView";
			this.Size = new System.Drawing.Size(881, 528);
			this.ResumeLayout(false);
		}
	}

	/// <summary>
	/// One table's editors in build order, which is also their flow-layout and tab order, plus the
	/// panels that hold them.
	/// </summary>
	class RadDetailViewPage
	{
		internal List<RadDetailViewItem> Items = new List<RadDetailViewItem>();
		internal FlowLayoutPanel flowlayout = null;
		internal RadScrollablePanel scrollpanel = null;
	}
}
