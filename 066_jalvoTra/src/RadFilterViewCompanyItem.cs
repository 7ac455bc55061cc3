/*
 * A filter made of a check box and a company combo: when both are set, the selected company's Id
 * is the single filter value. A user change in the combo ticks the box, or calls the box handler
 * directly if it is already ticked. That handler sends the values to the current program's
 * OnFiltering and then calls OnRefresh, and the combo handler then raises OnCompanyValueChanged.
 * EnableEvents is cleared while SetDefaultItem changes the controls, so those changes do not
 * filter. With the null-line option, a placeholder Company with Id -1 heads the list and
 * GetWhereCondition turns it into an IS NULL test.
 */
namespace jalvoTra
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Data;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using WebOrderModel;
    using elbeLix;
    using Telerik.WinControls.UI;

    public class RadFilterViewCompanyItem : UserControl, IRadFilterViewItem
    {
        private RadCompanyCombo radCompanyCombo1;
        private RadCheckBox radCheckBox1;
        private bool EnableEvents = true;
        /// <summary>
        /// Set only through the boolean constructor, which runs the default constructor first.
        /// </summary>
        private readonly bool isHaveNullLine = false;
        private System.ComponentModel.IContainer components = null;

        public event Action<Int32> OnCompanyValueChanged = null;
        public RadFilterViewCompanyItem()
        {
            
            this.InitializeComponent();
            this.radCompanyCombo1.SelectedValueChanged += new OldNewEventHandler<object>(radCompanyCombo1_SelectedValueChanged);
            this.radCheckBox1.ToggleStateChanged += new StateChangedEventHandler(radCheckBox1_ToggleStateChanged);
            
        }

        public RadFilterViewCompanyItem(Boolean IsHaveNullLine)
            : this()
        {
            this.isHaveNullLine = IsHaveNullLine;
        }

        public Boolean IsHaveNullLine
        {
            get
            {
                return isHaveNullLine;
            }
        }

        /// <summary>
        /// Unhooks both handlers before the combo is disposed and released.
        /// </summary>
        public void DisposeMe()
        {
            this.radCompanyCombo1.SelectedValueChanged -= new OldNewEventHandler<object>(radCompanyCombo1_SelectedValueChanged);
            this.radCheckBox1.ToggleStateChanged -= new StateChangedEventHandler(radCheckBox1_ToggleStateChanged);
            this.radCompanyCombo1.DisposeMe();
            this.radCompanyCombo1 = null;
            base.Dispose();
        }

        /// <summary>
        /// Empty unless the box is ticked and a company is selected, so the list never holds more
        /// than one Id.
        /// </summary>
        public List<object> GetCheckedValues()
        {
            List<object> values = new List<object>();
            if (radCompanyCombo1.SelectedItem != null && radCheckBox1.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
            {
                Company info = (Company)radCompanyCombo1.SelectedItem;
                values.Add(info.Id);
            }
            return values;
        }

        public List<object> GetRawValues()
        {
            return this.GetCheckedValues();
        }

        /// <summary>
        /// 1 or 0, by the same two conditions as GetCheckedValues.
        /// </summary>
        public int CheckedCount
        {
            get
            {
                if (radCheckBox1.Checked && radCompanyCombo1.SelectedItem != null)
                {
                    return 1;
                }
                else
                    return 0;
            }
        }

        public MyjalvoTraCombo ComboData { get; set; }
        public Int32 ProgramId { get; set; }

        public String Identity
        {
            get
            {
                return this.ComboData.ColumnName;
            }
        }

        DataTable _datasource = null;
        /// <summary>
        /// Stores a copy of any non-null table and always repopulates; PopulateItems takes its list
        /// from Helper.companies, not from this table.
        /// </summary>
        public DataTable DataSource
        {
            get { return _datasource; }
            set
            {
                if (value != null)
                {
                    _datasource = value.Copy();
                }
                PopulateItems();
            }
        }

        void PopulateItems(List<Company> companiesForCombo = null)
        {
            // ToList gives a fresh list, so inserting the placeholder never changes
            // Helper.companies.
            List<Company> _companies = companiesForCombo ?? Helper.companies.ToList<Company>();
            if (ComboData != null)
            {
                this.radCheckBox1.Text = this.ComboData.ColumnName;
            }
            // A new search control is made on every call and becomes the combo's drop-down.
            CompanySearchControl combosearch = new CompanySearchControl() { BorderStyle = BorderStyle.None, customcombo = this.radCompanyCombo1 };
            radCompanyCombo1.DropDownControl = combosearch;
            if (isHaveNullLine)
            {
                AddNullValue(_companies);
            }
            ((CompanySearchControl)radCompanyCombo1.DropDownControl).Companies = _companies;
            // With configured defaults, the first value is selected and the box is ticked;
            // otherwise the selection is cleared.
            if (this.ComboData != null && this.ComboData.CheckhedValues != null)
            {
                SetDefaultItem(Helper.GetDefaultValues(this.ComboData).Split(','));
            }
            else
            {
                SetDefaultItem(null);
            }

        }

        private void AddNullValue(List<Company> companiesForCombo)
        {
            var allCompanies = new Company(-1, -1, string.Empty, true, string.Empty);
            companiesForCombo.Insert(0, allCompanies);
        }

        /// <summary>
        /// Adds the placeholder to the caller's list when WLOperatorId is 1 and the list does not
        /// already start with Id -1, so repeated calls do not add it twice.
        /// </summary>
        public void SetCompanies(List<Company> companiesForCombo)
        {
            if (Helper.loginResult.System.WLOperatorId == 1 && companiesForCombo.Count > 0 && companiesForCombo[0].Id != -1)
            {
                AddNullValue(companiesForCombo);
            }

            CompanySearchControl _control = (radCompanyCombo1.DropDownControl as CompanySearchControl);
            // Before the first PopulateItems the drop-down is not a search control yet, so it is
            // built from this list.
            if (_control == null)
            {
                PopulateItems(companiesForCombo);
            }
            else
            {
                _control.Companies = companiesForCombo;
            }
        }

        void radCompanyCombo1_SelectedValueChanged(object sender, OldNewEventArgs<Object> e)
        {
            if (!EnableEvents)
                return;
            if (!radCheckBox1.Checked)
            {
                // A value change here fires ToggleStateChanged; the else branch calls the handler
                // by hand because an already ticked box raises nothing.
                radCheckBox1.Checked = true; //Kalder vores eget event...
            }
            else
            {
                radCheckBox1_ToggleStateChanged(null, null);
            }
            OnCompanyValueChanged?.Invoke(((Company)radCompanyCombo1.SelectedItem).Id);
        }

        void radCheckBox1_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (!EnableEvents)
                return;
            // Unticking clears the selection, so the filter sent next has no values.
            if (!radCheckBox1.Checked)
                SetDefaultItem(null);
            if (RadMain.Instance.Currentprogram != null)
            {
                SetFiltering();
                RadMain.Instance.Currentprogram.MdiChild.OnRefresh();
            }
        }

        private void SetFiltering()
        {
            if (RadMain.Instance.Currentprogram == null)
                return;
            var column = "CompanyId";
            if (this.ComboData != null && !string.IsNullOrEmpty(this.ComboData.ColumnName))
            {
                column = this.ComboData.ColumnName;
            }
            
            List<object> values = GetCheckedValues();
            List<string> valuesAsString = values.Select(x => x.ToString()).ToList();
            RadMain.Instance.Currentprogram.MdiChild.OnFiltering(column, valuesAsString);
        }

        /// <summary>
        /// Only p[0] is used, so {"12","15"} selects company 12. Events are turned back on before
        /// SetCompany, so any selection event it raises runs the normal handler.
        /// </summary>
        public bool SetDefaultItem(string[] p)
        {
            EnableEvents = false;
            if (p == null)
            {
                radCompanyCombo1.SetSelectedItem(null);
            }
            else
            {
                radCheckBox1.Checked = true;
                EnableEvents = true;
                return radCompanyCombo1.SetCompany(Convert.ToInt32(p[0]));
            }
            EnableEvents = true;
            return true;
        }

        public String GetWhereCondition(elbeLix.TableEditParam param)
        {

            StringBuilder whereCondition = new StringBuilder();
            List<Object> status = GetCheckedValues();
            // No selection or the -1 placeholder gives, for ColumnName "Company", "(l.Company IS
            // NULL"; in both branches GetIsNullFilter's text is appended after it.
            if (IsHaveNullLine && (status.Count == 0 || status[0].Equals(-1)))
            {
                whereCondition.Append(String.Format("(l.{0} IS NULL", this.ComboData.ColumnName));
            }
            else
            {
                whereCondition.Append(ComBoFilterHelper.GetFilter(ComboData, status, param));
            }
            whereCondition.Append(ComBoFilterHelper.GetIsNullFilter(ComboData, status));
            return whereCondition.ToString();
        }

        public bool HasDefaultValue
        {
            get
            {
                // True when ComboData carries any non-blank default values.
                return !string.IsNullOrWhiteSpace(this.ComboData.CheckhedValues);
            }
        }

        bool IRadFilterViewItem.Visible
        {
            get => this.Visible;
            set => this.Visible = value;
        }

        public void UnSelectCheckBox()
        {
            this.radCheckBox1.Checked = false;
        }

        /// <summary>
        /// Nothing happens here on a company change.
        /// </summary>
        public void OnCompanyChanged(MyjalvoTraSystem program)
        {
        }
        public void SetDataSource(DataTable dataTable)
        {
            DataSource = dataTable;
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
            this.radCompanyCombo1 = new RadCompanyCombo();
            this.radCheckBox1 = new RadCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.radCompanyCombo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCheckBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // radCompanyCombo1
            // 
            this.radCompanyCombo1.AllowResizeDropDown = true;
            this.radCompanyCombo1.ControlSize = new System.Drawing.Size(1, 1);
            this.radCompanyCombo1.DropDownAnimationEnabled = true;
            this.radCompanyCombo1.DropDownControl = null;
            this.radCompanyCombo1.DropSize = new System.Drawing.Size(310, 350);
            this.radCompanyCombo1.EnableMouseWheel = false;
            this.radCompanyCombo1.Location = new System.Drawing.Point(0, 23);
            this.radCompanyCombo1.MinimumSize = new System.Drawing.Size(45, 20);
            this.radCompanyCombo1.Name = "radCompanyCombo1";
            this.radCompanyCombo1.SelectedItem = null;
            this.radCompanyCombo1.Size = new System.Drawing.Size(194, 20);
            this.radCompanyCombo1.TabIndex = 7;
            this.radCompanyCombo1.Text = "radCompanyCombo1";
            // 
            // radCheckBox1
            // 
            this.radCheckBox1.Location = new System.Drawing.Point(0, 2);
            this.radCheckBox1.Name = "radCheckBox1";
            this.radCheckBox1.Size = new System.Drawing.Size(68, 18);
            this.radCheckBox1.TabIndex = 8;
            this.radCheckBox1.Text = "Company";
            // 
            // RadFilterViewCompanyItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radCheckBox1);
            this.Controls.Add(this.radCompanyCombo1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "RadFilterViewCompanyItem";
            this.Size = new System.Drawing.Size(194, 48);
            ((System.ComponentModel.ISupportInitialize)(this.radCompanyCombo1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCheckBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
