/*
 * A WinForms filter control that shows a checked drop-down of employees with an "Include closed
 * employees" checkbox above it. Setting DataSource binds the rows through a DataView, re-applies
 * checked values and attaches the event handlers the first time. Checking an item sends the
 * checked values to the current program's MDI child as a filter and refreshes it.
 * GetWhereCondition turns the same values into an SQL IN clause. The EnableEvents flag is cleared
 * around every programmatic change so that those changes do not run the handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Telerik.WinControls.UI;

using WebOrderModel;

using elbeLix;

namespace jalvoTra.RadFilter
{
    public class RadFilterViewEmployeeItem : UserControl, IRadFilterViewItem
    {
        /// <summary>
        /// Holds the column name, the value and display member names, and the default checked
        /// values that population, filtering and the WHERE clause all read.
        /// </summary>
        private MyjalvoTraCombo _advanceCompanyComBo = null;
        /// <summary>
        /// Set when the closed-employee checkbox is toggled, so that the next PopulateItems keeps
        /// the items checked now instead of re-applying the defaults. PopulateItems clears it
        /// again.
        /// </summary>
        private bool _isIncludeClosedEmployeeChanged = false;
        /// <summary>
        /// Makes sure the handlers are attached only on the first DataSource assignment.
        /// </summary>
        bool bEventsHandle = false;
        DataTable _datasource = null;
        /// <summary>
        /// While false, both handlers return at once, so checks set by code do not filter or
        /// refresh.
        /// </summary>
        bool EnableEvents = true;
        public RadFilterViewEmployeeItem()
        {
            InitializeComponent();
            
           this. radCheckedDropDownList1.DropDownHeight = 200;
            this.radCheckedDropDownList1.BringToFront();

            // CheckhedValues starts as the logged-in user's ID, which also makes HasDefaultValue
            // true.
            _advanceCompanyComBo = new MyjalvoTraCombo
            {
                ColumnName = "EmployeeID",
                ValueMember = "ID",
                DisplayMember = "Name",
                CheckhedValues = Helper.loginResult.UserLogin.ID.ToString(),
                AutoHideColumnIfFiltered = true

            };

        }
        public MyjalvoTraCombo AdvanceCompanyComBo
        {
            get
            {
                return _advanceCompanyComBo;
            }
            set
            {
                _advanceCompanyComBo = value;
            }
        }

        /// <summary>
        /// Reads Tag as a string dictionary. An "IncludeClosed" entry of "1", or one that IsEquals
        /// "true", checks the checkbox with events off, so the toggle handler does not repopulate.
        /// </summary>
        private void SetDefaultIncludeClosedEmployee()
        {
            var tagDictionary = this.Tag as Dictionary<string, string>;
            if (tagDictionary != null)
            {
                if (tagDictionary.ContainsKey("IncludeClosed") && !string.IsNullOrWhiteSpace(tagDictionary["IncludeClosed"]))
                {
                    var value = tagDictionary["IncludeClosed"];
                    if (value == "1" || value.IsEquals("true"))
                    {
                        EnableEvents = false;
                        chkClosedEmployee.Checked = true;
                        EnableEvents = true;
                    }
                }

            }
        }
        /// <summary>
        /// The setter does not store the value. It only applies the IncludeClosed default taken
        /// from Tag.
        /// </summary>
        public MyjalvoTraCombo ComboData
        {
            get
            {
                return _advanceCompanyComBo;
            }
            set
            {
                SetDefaultIncludeClosedEmployee();
            }
        }
        /// <summary>
        /// Handlers are detached before the data source and items are cleared, and references are
        /// released before the control disposes itself.
        /// </summary>
        public void DisposeMe()
        {
            UnsubscribeEvents();
            _advanceCompanyComBo = null;
            _datasource = null;
            radCheckedDropDownList1.DataSource = null;
            radCheckedDropDownList1.Items.Clear();
            this.Dispose();
        }
        private void UnsubscribeEvents()
        {
            radCheckedDropDownList1.ItemCheckedChanged -= RadCheckedDropDownList1_ItemCheckedChanged;
            chkClosedEmployee.ToggleStateChanged -= chkClosedEmployee_ToggleStateChanged;
        }
        public DataTable DataSource
        {
            get
            {
                return _datasource;
            }
            set
            {
                // A null assignment loads every employee of the login company instead.
                if (value == null)
                {
                    value = GetEmployeeDataTable();
                }
                _datasource=value;

                {
                    PopulateItems();
                    // On the first assignment only. Unsubscribing before adding the handlers
                    // prevents a double subscription.
                    if (!bEventsHandle)
                    {
                        bEventsHandle = true;
                        UnsubscribeEvents();
                        radCheckedDropDownList1.ItemCheckedChanged += RadCheckedDropDownList1_ItemCheckedChanged;
                        chkClosedEmployee.ToggleStateChanged += chkClosedEmployee_ToggleStateChanged;
                    }
                }
            }
        }
        private DataTable GetEmployeeDataTable()
        {
            // The Closed column is needed by the row filter in PopulateItems.
            var sqlStr = $"SELECT ID,Name,Closed FROM Employees WITH (NOLOCK) WHERE Company = {Helper.loginResult.UserLogin.Company} ORDER BY Name ASC ";
            return MDIMain.GetDataTable(sqlStr);
        }
        private void RadCheckedDropDownList1_ItemCheckedChanged(object sender, RadCheckedListDataItemEventArgs e)
        {
            if (!EnableEvents) return;

            // When defaults exist but nothing is checked, for example after the last item is
            // unchecked, no empty filter is pushed. Filtering is applied before the refresh.
            if (!string.IsNullOrWhiteSpace(ComboData.CheckhedValues) && GetCheckedValues().Count == 0)
            {
                return;
            }
            SetFiltering();
            OnRefresh();
        }
        private void OnRefresh() => RadMain.Instance.Currentprogram?.MdiChild.OnRefresh();
        public int CheckedCount { get => radCheckedDropDownList1.CheckedItems.Count(); }

        /// <summary>
        /// Values of a string value member are wrapped in single quotes with inner quotes doubled,
        /// so O'Neil becomes 'O''Neil'. Other values are returned as they are, ready for an IN
        /// list.
        /// </summary>
        public List<object> GetCheckedValues()
        {
            var values = GetRawValues();

            if (IsStringValueMember())
                return values.Select(c => "'" + c.ToString().Replace("'", "''") + "'").ToList<object>();

            return values;
        }
        public List<object> GetRawValues()
        {
            var values = new List<object>();
            foreach (RadCheckedListDataItem item in radCheckedDropDownList1.CheckedItems)
                values.Add(item.Value);
            return values;
        }
        private bool IsStringValueMember()
        {
            // False when no data source is set, so values are then treated as non-string.
            return _datasource != null && _datasource.Columns[ComboData.ValueMember].DataType == typeof(String);
        }
        private void PopulateItems()
        {
            // The checked values are captured before the row filter changes, because filtering can
            // remove checked items from the list.
            var sCheckedItems = string.Join(",", radCheckedDropDownList1.CheckedItems.Select(c => c.Value));
            // The DataView is created and bound only once. Later calls just change its RowFilter.
            if (_dataview == null)
            {
                _dataview = new DataView(_datasource);
                radCheckedDropDownList1.DisplayMember = ComboData.DisplayMember;
                radCheckedDropDownList1.ValueMember = ComboData.ValueMember;
                radCheckedDropDownList1.DataSource = _dataview;
                // A fresh BindingContext gives the drop-down its own currency manager, separate
                // from the form's.
                radCheckedDropDownList1.BindingContext = new BindingContext();
            }

            // Unless the checkbox is checked, rows with any Closed value are hidden.
            _dataview.RowFilter = !chkClosedEmployee.Checked ? " Closed IS NULL " : "";

            // After a toggle that checked items 3 and 7, the text is "3,7" and those items are
            // checked again if they are still visible. Otherwise the defaults from
            // Helper.GetDefaultValues are used.
            var sDefaultValues = _isIncludeClosedEmployeeChanged?sCheckedItems: Helper.GetDefaultValues(ComboData);
            if (!string.IsNullOrWhiteSpace(sDefaultValues))
            {
                SetDefaultItem(sDefaultValues.Split(','));
            }
            _isIncludeClosedEmployeeChanged = false;
        }
        private DataView _dataview = null;
        /// <summary>
        /// Clears all checks, then checks each item whose row value, as a string, exactly equals
        /// one of the given values. Values with no matching item are skipped. The finally block
        /// re-enables events even if a row lookup throws. Always returns true.
        /// </summary>
        public bool SetDefaultItem(String[] values)
        {
            try
            {
                EnableEvents = false;
                radCheckedDropDownList1.CheckedItems.Clear();
                if (values != null)
                {
                    foreach (var value in values)
                    {
                        foreach (RadCheckedListDataItem item in radCheckedDropDownList1.Items)
                        {
                            if (((DataRowView)item.DataBoundItem).Row[ComboData.ValueMember].ToString().Equals( value))
                                item.Checked = true;
                        }
                    }
                }
            }
            finally
            {
                EnableEvents = true;
            }

            return true;
        }

        public string GetWhereCondition(TableEditParam param)
        {
            String sAllValues = string.Empty;
            var values = GetCheckedValues();
            if (values.Count > 0)
            {
                // With ColumnName "EmployeeID" and checked IDs 3 and 7, this yields " EmployeeID
                // IN (3,7) ". With nothing checked, it returns an empty string.
                sAllValues = $" {ComboData.ColumnName} IN ({string.Join(",", values)}) ";
            }
            return sAllValues;
        }

        public int ProgramId { get; set; }
        public string Identity => ComboData.ColumnName;
        public bool HasDefaultValue => !string.IsNullOrWhiteSpace(ComboData.CheckhedValues);


        private void chkClosedEmployee_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (!EnableEvents) return;

            // The flag tells PopulateItems to keep the current checks instead of the defaults.
            _isIncludeClosedEmployeeChanged = true;
            PopulateItems();
        }
  
        private void SetFiltering()
        {
            // Without a current program there is no MDI child to filter.
            if (RadMain.Instance.Currentprogram == null)
            {
                return;
            }
            var lst = GetCheckedValues();
            // Quoted values from GetCheckedValues stay quoted in these strings.
            var values = lst.Select(x => x.ToString()).ToList();
            RadMain.Instance.Currentprogram.MdiChild.OnFiltering(_advanceCompanyComBo.ColumnName, values);


        }

        public void OnCompanyChanged(MyjalvoTraSystem program)
        {

        }

        public void SetDataSource(DataTable dataTable)
        {
            DataSource = dataTable;

        }

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            radCheckedDropDownList1 = new RadCheckedDropDownList();
            chkClosedEmployee = new RadCheckBox();
            ((ISupportInitialize)radCheckedDropDownList1).BeginInit();
            ((ISupportInitialize)chkClosedEmployee).BeginInit();
            SuspendLayout();
            // 
            // radCheckedDropDownList1
            // 
            radCheckedDropDownList1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            radCheckedDropDownList1.Location = new Point(2, 18);
            radCheckedDropDownList1.Name = "radCheckedDropDownList1";
            radCheckedDropDownList1.Size = new Size(188, 20);
            radCheckedDropDownList1.TabIndex = 11;
            // 
            // chkClosedEmployee
            // 
            chkClosedEmployee.Location = new Point(4, 0);
            chkClosedEmployee.Name = "chkClosedEmployee";
            chkClosedEmployee.Size = new Size(149, 18);
            chkClosedEmployee.TabIndex = 12;
            chkClosedEmployee.Text = "Include closed employees";
            // 
            // RadFilterViewEmployeeItem
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(chkClosedEmployee);
            Controls.Add(radCheckedDropDownList1);
            Margin = new Padding(0);
            Name = "RadFilterViewEmployeeItem";
            Size = new Size(190, 42);
            ((ISupportInitialize)radCheckedDropDownList1).EndInit();
            ((ISupportInitialize)chkClosedEmployee).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        private RadCheckedDropDownList radCheckedDropDownList1;
        private RadCheckBox chkClosedEmployee;

        /// <summary>
        /// An explicit interface member that forwards to the control's own Visible property.
        /// </summary>
        bool IRadFilterViewItem.Visible { get => this.Visible; set => this.Visible = value; }


        #endregion

    }

}
