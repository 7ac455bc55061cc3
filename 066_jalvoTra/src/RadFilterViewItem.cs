/*
 * Implements one filter control that shows either a single-select drop-down or a checked
 * multi-select list, chosen by the combo's ListviewCombo flag. Setting DataSource copies the
 * table, prepends a blank row in single-select mode, binds the matching list and wires events
 * once. Selection changes call SetFiltering, which passes the column name and the selected values
 * to the current MDI child's OnFiltering, then ask that child to refresh. A single-select change
 * made while a popup is open is deferred until the popup closes, Enter is pressed or the control
 * validates, and programmatic selection is kept from triggering any refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using jalvoTra;
using elbeLix;
using Newtonsoft.Json.Linq;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using WebOrderModel;

namespace jalvoTra
{
    public class RadFilterViewItem : UserControl, IRadFilterViewItem
    {
        internal Telerik.WinControls.UI.RadLabel RadLabel1;
        private iRadDropDownList radDropDownList1;
        private RadCheckedDropDownList radCheckedDropDownList1;
        /// <summary>
        /// Set when the selection changes while a popup is open; OnPopupsClosed refreshes only if
        /// it is set, and OnRefresh clears it, so a deferred change refreshes once.
        /// </summary>
        bool isOnRefreshShouldCall = false;
        /// <summary>
        /// Makes the event wiring in the DataSource setter happen only on the first assignment.
        /// </summary>
        bool bEventsHandle = false;
        private DataTable _datasource = null;
        private DataView dataview = null;
        /// <summary>
        /// Cleared by SetDefaultItem while it changes selections so the handlers skip refreshing; a
        /// finally block restores it even if selection throws.
        /// </summary>
        private bool EnableEvents = true;
        private System.ComponentModel.IContainer components = null;

        public RadFilterViewItem()
        {
            InitializeComponent();
            radCheckedDropDownList1.DropDownHeight = 200;

        }
        public MyjalvoTraCombo ComboData { get; set; }
        void UnsubscribeFromEvents()
        {
            radDropDownList1.SelectedIndexChanged -= new PositionChangedEventHandler(radDropDownList1_SelectedIndexChanged);
            radCheckedDropDownList1.ItemCheckedChanged -= RadCheckedDropDownList1_ItemCheckedChanged;
            radDropDownList1.KeyDown -= radDropDownList1_KeyDown;
            radDropDownList1.Validated -= radDropDownList1_Validated;
            (radDropDownList1.DropDownListElement.AutoCompleteSuggest.DropDownList as RadPopupControlBase).PopupClosed -= DropDownList_PopupClosed;

        }
        void SubscribeToEvents()
        {
            radDropDownList1.SelectedIndexChanged += new PositionChangedEventHandler(radDropDownList1_SelectedIndexChanged);
            radCheckedDropDownList1.ItemCheckedChanged += RadCheckedDropDownList1_ItemCheckedChanged;
            radDropDownList1.KeyDown += radDropDownList1_KeyDown;
            radDropDownList1.Validated += radDropDownList1_Validated;
            (radDropDownList1.DropDownListElement.AutoCompleteSuggest.DropDownList as RadPopupControlBase).PopupClosed += DropDownList_PopupClosed;
        }

        /// <summary>
        /// Detaches the handlers before dropping the table, view and checked items, then disposes
        /// the control.
        /// </summary>
        public void DisposeMe()
        {
            UnsubscribeFromEvents();
            _datasource = null;
            radCheckedDropDownList1.DataSource = null;
            this.dataview = null;
            radCheckedDropDownList1.Items.Clear();
            base.Dispose();
        }


        public virtual DataTable DataSource
        {
            get { return _datasource; }
            set
            {
                // The table is copied, so the blank rows added here and by callers change only
                // this item's table. Example: a 3-row source in single-select mode becomes 4 rows
                // with an empty first row, which serves as the no-filter choice.
                _datasource = value?.Copy();
                if (!IsListView() && _datasource != null)
                {
                    _datasource.Rows.InsertAt(_datasource.NewRow(), 0);
                }
                PopulateItems();
                if (!bEventsHandle)
                {
                    bEventsHandle = true;
                    // Detaching first keeps each handler attached at most once.
                    this.UnsubscribeFromEvents();
                    this.SubscribeToEvents();
                }


            }
        }




        /// <summary>
        /// Wraps a top-level array as {"results": ...} so it parses as an object, then reads the
        /// first array found in document order. Columns come from the first element's property
        /// names and every value is stored as text; the result is null when the array holds no
        /// objects.
        /// </summary>
        protected virtual DataTable ConvertJsonToDataTable(string jsonString, string name)
        {
            DataTable dataTable = null;
            string jsonToWorkWith = jsonString;

            if (jsonToWorkWith.StartsWith("["))
            {
                jsonToWorkWith = "{\"results\":" + jsonString + "}";
            }
            var jsonObject = JObject.Parse(jsonToWorkWith);
            var jsonMainToken = jsonObject.Descendants().Where(d => d is JArray).First();
            foreach (var jsonObj in jsonMainToken.Children<JObject>())
            {
                if (dataTable == null)
                {
                    dataTable = new DataTable(name);
                    dataTable.Clear();
                    foreach (var prop in jsonObj.Properties())
                    {
                        dataTable.Columns.Add(prop.Name);
                    }

                }
                DataRow row = dataTable.NewRow();
                foreach (var prop in jsonObj.Properties())
                {
                    row[prop.Name] = prop.Value.ToString();
                }
                dataTable.Rows.Add(row);
            }
            return dataTable;
        }

        /// <summary>
        /// The table is removed from its temporary data set so it can be returned and attached
        /// elsewhere.
        /// </summary>
        protected virtual DataTable ConvertListToDataTable<T>(List<T> data, string name)
        {
            DataSet dataSet = data.ToDataSet(name, false);
            DataTable dataTable = dataSet.Tables[name];
            dataSet.Tables.Remove(dataTable);
            return dataTable;
        }




        /// <summary>
        /// Checked-list changes refresh immediately, without popup deferral, and only when a
        /// current program has an MDI child.
        /// </summary>
        private void RadCheckedDropDownList1_ItemCheckedChanged(object sender, RadCheckedListDataItemEventArgs e)
        {
            if (!EnableEvents) return;
            if (RadMain.Instance.Currentprogram?.MdiChild != null)
            {
                SetFiltering();
                RadMain.Instance.Currentprogram.MdiChild.OnRefresh();
            }

        }

        private void DropDownList_PopupClosed(object sender, RadPopupClosedEventArgs args)
        {
            OnPopupsClosed();
        }

        private void radDropDownList1_Validated(object sender, EventArgs e)
        {
            OnPopupsClosed();
        }

        private void radDropDownList1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                OnPopupsClosed();
            }
        }

        private void radDropDownList1_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            // Position -1 means nothing is selected.
            if (!EnableEvents || e.Position == -1) { return; }
            // While either the list popup or the auto-complete popup is open, the change only sets
            // the flag; the refresh runs once OnPopupsClosed sees it.
            if (radDropDownList1.IsPopupVisible || radDropDownList1.DropDownListElement.AutoCompleteSuggest.DropDownList.IsPopupVisible)
            {
                isOnRefreshShouldCall = true;
                return;
            }
            OnRefresh();
        }

        void OnPopupsClosed()
        {

            if (!EnableEvents) return;
            if (isOnRefreshShouldCall)
            {
                this.OnRefresh();
            }
        }
        void OnRefresh()
        {
            // Cleared first so a later popup close does not refresh a second time.
            isOnRefreshShouldCall = false;
            if (RadMain.Instance.Currentprogram?.MdiChild != null)
            {
                SetFiltering();
                RadMain.Instance.Currentprogram.MdiChild.OnRefresh();
            }
        }

        protected virtual void SetFiltering()
        {
            if (RadMain.Instance.Currentprogram?.MdiChild == null) return;
            var field = ComboData.ColumnName;

            List<object> values = GetCheckedValues();
            var keys = values.Select(x => x.ToString()).ToList();
            RadMain.Instance.Currentprogram.MdiChild.OnFiltering(field, keys);
        }

        /// <summary>
        /// In single-select mode the blank first row holds DBNull, so it counts as 0.
        /// </summary>
        public int CheckedCount
        {
            get
            {
                if (IsListView()) return radCheckedDropDownList1.CheckedItems.Count();
                else if (radDropDownList1.SelectedValue != DBNull.Value && radDropDownList1.SelectedValue != null) { return 1; }
                else { return 0; }
            }
        }

        /// <summary>
        /// Values from a text value column are wrapped in single quotes with inner quotes doubled,
        /// e.g. O'Brien becomes 'O''Brien'; other types pass through unchanged.
        /// </summary>
        public virtual List<object> GetCheckedValues()
        {

            List<object> res = this.GetRawValues();
            if (IsStringValueMember()) { return res.Select(c => "'" + c.ToString().Replace("'", "''") + "'").ToList<object>(); }
            else { return res; }


        }


        /// <summary>
        /// Multi-select reads the ValueMember column from each checked row; single-select yields at
        /// most one value and none for the blank row.
        /// </summary>
        public List<object> GetRawValues()
        {
            List<object> res = new List<object>();
            if (IsListView())
            {
                foreach (RadCheckedListDataItem c in radCheckedDropDownList1.CheckedItems)
                    res.Add(((DataRowView)c.DataBoundItem).Row[ComboData.ValueMember]);
            }
            else
            {
                if (radDropDownList1.SelectedValue != DBNull.Value && radDropDownList1.SelectedValue != null) { res.Add(radDropDownList1.SelectedValue); }
                else if (radDropDownList1.SelectedItems != null && radDropDownList1.SelectedItems.Any() && radDropDownList1.SelectedItems.First().Value != DBNull.Value && radDropDownList1.SelectedValue != null)
                    res.Add(radDropDownList1.SelectedItems.First().Value);
            }

            return res;
        }

        private bool IsStringValueMember()
        {
            // False when no table is bound; otherwise decided by the ValueMember column's type.
            return (_datasource != null && _datasource.Columns[ComboData.ValueMember].DataType == typeof(string));
        }

        /// <summary>
        /// Binds a new DataView over the table to the list the mode uses and hides the other;
        /// single-select starts at index 0, the blank row, and configured CheckhedValues then
        /// override that start. Each list gets its own BindingContext so its position is not shared
        /// with other controls bound to the same data.
        /// </summary>
        public void PopulateItems()
        {


            RadLabel1.Text = ComboData.ColumnName;
            if (_datasource != null)
            {
                this.dataview = new DataView(_datasource);
                if (IsListView())
                {
                    radDropDownList1.Visible = false;
                    radCheckedDropDownList1.DisplayMember = ComboData.DisplayMember;
                    radCheckedDropDownList1.DataSource = this.dataview;
                    radCheckedDropDownList1.BindingContext = new BindingContext();
                }
                else
                {
                    radCheckedDropDownList1.Visible = false;
                    radDropDownList1.Visible = true;
                    radDropDownList1.BringToFront();
                    radDropDownList1.DisplayMember = ComboData.DisplayMember;
                    radDropDownList1.ValueMember = ComboData.ValueMember;
                    radDropDownList1.DataSource = this.dataview;
                    radDropDownList1.BindingContext = new BindingContext();
                    if (radDropDownList1.Items.Count > 0) radDropDownList1.SelectedIndex = 0;
                }


                if (ComboData.CheckhedValues != null)
                {
                    SetDefaultItem(Helper.GetDefaultValues(ComboData).Split(','));
                }
            }
        }



        /// <summary>
        /// Multi-select clears all checks, then checks every item whose value text equals any given
        /// value, and returns true; null leaves nothing checked. Single-select uses only values[0],
        /// converted to int, and returns false when the selection does not read back as that text,
        /// e.g. value 42 absent from the list; null clears the selection and an empty array changes
        /// nothing and returns true.
        /// </summary>
        public bool SetDefaultItem(string[] values)
        {
            try
            {
                this.EnableEvents = false;
                if (IsListView())
                {
                    radCheckedDropDownList1.CheckedItems.Clear();
                    if (values != null)
                    {
                        foreach (var s in values)
                        {
                            foreach (RadCheckedListDataItem item in radCheckedDropDownList1.Items)
                            {
                                if (((DataRowView)item.DataBoundItem).Row[ComboData.ValueMember].ToString().Equals(s))
                                    item.Checked = true;
                            }
                        }

                    }
                }
                else
                {
                    if (values == null)
                        radDropDownList1.SelectedValue = null;
                    else
                    {
                        if (values.Count() > 0)
                        {
                            radDropDownList1.SelectedValue = Convert.ToInt32(values[0]);

                            return radDropDownList1.SelectedValue != null && radDropDownList1.SelectedValue.ToString() == values[0];
                        }
                    }
                }
            }
            finally
            {
                this.EnableEvents = true;
            }
            return true;
        }

        bool IsListView()
        {
            return ComboData.ListviewCombo.HasValue && ComboData.ListviewCombo.Value;
        }

        /// <summary>
        /// Joins the value filter and the null filter that ComBoFilterHelper builds from the quoted
        /// checked values.
        /// </summary>
        public string GetWhereCondition(TableEditParam param)
        {
            StringBuilder sb = new StringBuilder();
            List<object> values = GetCheckedValues();
            sb.Append(ComBoFilterHelper.GetFilter(ComboData, values, param));
            sb.Append(ComBoFilterHelper.GetIsNullFilter(ComboData, values));
            return sb.ToString();
        }

        /// <summary>
        /// Clears the program's combo-loaded state so the combo sources are loaded again, then
        /// rebinds this column's table; a nullable combo gets one more blank row at the top of the
        /// copied table.
        /// </summary>
        public virtual void OnCompanyChanged(MyjalvoTraSystem program)
        {
            program.bCombosInited = false;
            program.TableEditdata = null;

            var datatable = MyjalvoTraSystemWrapper.GetComboSources(program).Tables[ComboData.ColumnName];

            this.DataSource = datatable;
            if (ComboData.AllowNull != null && ComboData.AllowNull.Value)
            {
                this.DataSource.Rows.InsertAt(this.DataSource.NewRow(), 0);
            }
        }

        public virtual void SetDataSource(DataTable dataTable)
        {
            this.DataSource = dataTable;
        }

        public int ProgramId { get; set; }
        /// <summary>
        /// Equals ColumnName, the same key RadFilterView uses to find saved filter values.
        /// </summary>
        public string Identity { get { return ComboData.ColumnName; } }

        public bool HasDefaultValue
        {

            get
            {
                // True when CheckhedValues holds any non-blank text.
                return !String.IsNullOrWhiteSpace(ComboData.CheckhedValues);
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
            this.RadLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.radDropDownList1 = new elbeLix.iRadDropDownList();
            this.radCheckedDropDownList1 = new Telerik.WinControls.UI.RadCheckedDropDownList();
            ((System.ComponentModel.ISupportInitialize)(this.RadLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCheckedDropDownList1)).BeginInit();
            this.SuspendLayout();
            // 
            // RadLabel1
            // 
            this.RadLabel1.Location = new System.Drawing.Point(0, -1);
            this.RadLabel1.Name = "RadLabel1";
            this.RadLabel1.Size = new System.Drawing.Size(34, 18);
            this.RadLabel1.TabIndex = 5;
            this.RadLabel1.Text = "Login";
            // 
            // radDropDownList1
            // 
            this.radDropDownList1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.radDropDownList1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.radDropDownList1.AutoSize = false;
            this.radDropDownList1.DropDownHeight = 150;
            this.radDropDownList1.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.radDropDownList1.ForeColor = System.Drawing.Color.Black;
            this.radDropDownList1.Location = new System.Drawing.Point(2, 18);
            this.radDropDownList1.Name = "radDropDownList1";
            this.radDropDownList1.Size = new System.Drawing.Size(188, 20);
            this.radDropDownList1.TabIndex = 7;
            this.radDropDownList1.Text = "radDropDownList1";
            // 
            // radCheckedDropDownList1
            // 
            this.radCheckedDropDownList1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.radCheckedDropDownList1.Location = new System.Drawing.Point(1, 18);
            this.radCheckedDropDownList1.Name = "radCheckedDropDownList1";
            this.radCheckedDropDownList1.Size = new System.Drawing.Size(189, 20);
            this.radCheckedDropDownList1.TabIndex = 8;
            // 
            // RadFilterViewItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radDropDownList1);
            this.Controls.Add(this.RadLabel1);
            this.Controls.Add(this.radCheckedDropDownList1);
            this.Name = "RadFilterViewItem";
            this.Size = new System.Drawing.Size(190, 42);
            ((System.ComponentModel.ISupportInitialize)(this.RadLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCheckedDropDownList1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
