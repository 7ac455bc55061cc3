/*
 * Filter panel that narrows data by WL operator, then by company, and optionally by employee, and
 * turns those choices into a SQL WHERE fragment. The constructor loads the operators into
 * comBoWloperator and hides that combo when the login operator ID isn't 1. Only after that does it
 * turn on eventEnabled, so the initial binding does not fire filtering. Choosing an operator loads
 * that operator's companies, cached per operator in OperatorCompanies, into the embedded company
 * item. Choosing a company reloads the employee list when the Tag dictionary has an EmployeeComBo
 * entry. Operator and employee changes push a filter and a refresh to the current program's MDI
 * child, and GetWhereCondition reads the same state to build SQL.
 */
using elbeLix;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using WebOrderModel;

namespace jalvoTra
{
    public partial class RadFilterViewCompanyWlOperatorItem : UserControl ,IRadFilterViewItem
    {
        /// <summary>
        /// Stays false until the constructor has bound and possibly preselected the operator list,
        /// so comBoWloperator_SelectedIndexChanged ignores any changes raised during that setup.
        /// </summary>
        private bool eventEnabled = false;
        /// <summary>
        /// Cleared while code clears or rebinds the employee list, so
        /// checkedComBoEmployee_ItemCheckedChanged doesn't send filters for changes the user didn't
        /// make.
        /// </summary>
        private bool employeeEventEnabled = true;
        /// <summary>
        /// Read once at construction; FillCompanies compares the selected operator against it to
        /// reuse the in-memory company list instead of querying.
        /// </summary>
        private int _loginOperatorId = Helper.loginResult.System.WLOperatorId;
        private MyjalvoTraCombo advanceCompanyComBo = null;
        /// <summary>
        /// Company lists keyed by operator ID and filled lazily by FillCompanies; key 0 is used
        /// when the empty first row is selected, and selecting the same operator again reuses the
        /// stored list.
        /// </summary>
        private Dictionary<int, List<Company>> OperatorCompanies = null ;

        bool IRadFilterViewItem.Visible { get => this.Visible; set => this.Visible = value; }
        public RadFilterViewCompanyWlOperatorItem()
        {
            InitializeComponent();
            radFilterViewCompanyItem1.OnCompanyValueChanged += RadFilterViewCompanyItem1_OnCompanyValueChanged;

            advanceCompanyComBo = new MyjalvoTraCombo { ColumnName = "Company" };
            HandleContolsVisibility();
            FillWlOperators();
            // Enabled last because setting DataSource and SelectedValue in FillWlOperators can
            // raise SelectedIndexChanged.
            eventEnabled = true;
        }

        /// <summary>
        /// Height of the hidden employee label and combo plus a gap; reset to 0 once the employee
        /// controls are shown, so the control grows only once.
        /// </summary>
        int _empControlHeight = 0 ;
        private void HandleContolsVisibility()
        {
            // With the designer sizes (label 18, combo 20) this is 18 + 20 + 5 = 43.
            _empControlHeight = lblEmployee.Height + checkedComBoEmployee.Height + 5;
            // When the operator combo is hidden, the company item moves to the top and the control
            // shrinks by the combo row (24) and the employee area, e.g. 113 - 24 - 43 = 46.
            if (Helper.loginResult.System.WLOperatorId != 1)
            {
                comBoWloperator.Visible = false;
                radFilterViewCompanyItem1.Location = new Point(0, 0);
                this.Size = new Size(this.Width, this.Height - 24 - _empControlHeight);
            }

        }

        /// <summary>
        /// Does nothing unless the Tag dictionary holds a non-blank EmployeeComBo entry. Otherwise
        /// it shows the employee controls on first use and loads the company's employees whose
        /// Closed is empty or in the future, sorted by name.
        /// </summary>
        private void RadFilterViewCompanyItem1_OnCompanyValueChanged(int company)
        {
            if (Parameters!=null && Parameters.ContainsKey("EmployeeComBo") &&
                    !string.IsNullOrWhiteSpace(Parameters["EmployeeComBo"]))
            {
                // Grows the control by the stored employee area plus 3 px; zeroing
                // _empControlHeight keeps later company changes from growing it again.
                if (_empControlHeight!=0)
                {
                    this.Size = new Size(this.Width, this.Height + _empControlHeight+3);
                    _empControlHeight = 0;
                    lblEmployee.Visible = true;
                    checkedComBoEmployee.Visible = true;

                }

                employeeEventEnabled = false;
                DataTable data = MDIMain.GetDataTable($"SELECT ID,Name FROM Employees WITH(NOLOCK) WHERE (Closed IS NULL OR CLOSED > GETDATE()) AND  Company = {company} ORDER BY Name ASC");
                // The first load binds the table and sets the ID/Name members. Later loads clear
                // the checks and refill the already bound DataTable, so the binding and member
                // names stay in place.
                if (checkedComBoEmployee.DataSource == null)
                {
                    checkedComBoEmployee.ValueMember = "ID";
                    checkedComBoEmployee.DisplayMember = "Name";
                    checkedComBoEmployee.DataSource = data;
                }
                else
                {
                    ClearCheckedEmployees();

                    
                    var dt = checkedComBoEmployee.DataSource as DataTable;
                    dt.Rows.Clear();
                    // ImportRow copies each row, because a DataRow already belongs to the data
                    // table and can't be added to another table directly.
                    data.Rows.OfType<DataRow>().ToList().ForEach(row => dt.ImportRow(row));
                }

                employeeEventEnabled = true;
            }
        }

        public int CheckedCount
        {
            get { return 1; }
        }
     
        public MyjalvoTraCombo ComboData
        {
            get
            {
                return advanceCompanyComBo;
            }
            set
            {
                radFilterViewCompanyItem1.ComboData = advanceCompanyComBo;
            }
        }

        public DataTable DataSource
        {
            get
            {
                return radFilterViewCompanyItem1.DataSource;
            }
            set
            {
                radFilterViewCompanyItem1.SetCompanies(CompaniesForCombo);
            }
        }

        public bool HasDefaultValue
        {
            get
            {
                return radFilterViewCompanyItem1.HasDefaultValue;
            }
        }

        public string Identity
        {
            get
            {
                return radFilterViewCompanyItem1.Identity;
            }
        }

        public int ProgramId
        {
            get;
            set;
        }

        /// <summary>
        /// Returns 0 when nothing is selected or when the blank first row is selected, whose ID is
        /// DBNull; otherwise returns the operator ID.
        /// </summary>
        private int SelectedWlOperatorID
        {
            get
            {
                return comBoWloperator.SelectedValue == null || comBoWloperator.SelectedValue == System.DBNull.Value ? 0 : (int)comBoWloperator.SelectedValue;
            }
        }
        /// <summary>
        /// Fills the cache entry for the current operator if it is missing, so the indexer below
        /// finds the key.
        /// </summary>
        private List<Company> CompaniesForCombo
            {
            get
            {
                FillCompanies();

                return OperatorCompanies[SelectedWlOperatorID];
            }
        }

        /// <summary>
        /// Detaches both handlers before dropping references and disposing, so no selection event
        /// reaches a control that is being torn down.
        /// </summary>
        public void DisposeMe()
        {
            comBoWloperator.SelectedIndexChanged -= comBoWloperator_SelectedIndexChanged;
            checkedComBoEmployee.ItemCheckedChanged -= checkedComBoEmployee_ItemCheckedChanged;
            comBoWloperator = null;
            advanceCompanyComBo = null;
            OperatorCompanies.Clear();
            OperatorCompanies = null;
            this.Tag = null;
            radFilterViewCompanyItem1.DisposeMe();
            Dispose();
        }

        /// <summary>
        /// With no company checked, the result has a single element: the selected operator ID, or 0
        /// if none. Otherwise it holds the embedded item's checked company values and no operator
        /// ID. GetWhereCondition reads element 0 in both cases.
        /// </summary>
        public List<object> GetCheckedValues()
        {
            List<object> ret = new List<object>();

            if (radFilterViewCompanyItem1.CheckedCount == 0)
            {
                ret.Add(this.SelectedWlOperatorID);
                return ret;
            }

            ret.AddRange(radFilterViewCompanyItem1.GetCheckedValues());
            return ret;
        }

        public List<object> GetRawValues()
        {
            return radFilterViewCompanyItem1.GetRawValues();
        }

        public bool SetDefaultItem(string[] p)
        {
            return radFilterViewCompanyItem1.SetDefaultItem(p);
        }

        /// <summary>
        /// Companies are reloaded first. The operator filter and refresh are sent only when a
        /// current program exists and the selected item has a value, so with no company checked
        /// SetCompanies may already have refreshed once.
        /// </summary>
        private void comBoWloperator_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            if (!eventEnabled)
                return;

            if (comBoWloperator.SelectedValue == null)
                return;

            SetCompanies();
            
            if (RadMain.Instance.Currentprogram == null)
                return;

            if (comBoWloperator.SelectedItem == null)
                return;

            if (comBoWloperator.SelectedItem.Value == null)
                return;

            RadMain.Instance.Currentprogram.MdiChild.OnFiltering("WLOperatorId", new List<string> { comBoWloperator.SelectedItem.Value.ToString() });
            RadMain.Instance.Currentprogram.MdiChild.OnRefresh();
         }

        /// <summary>
        /// Creates the cache on first use and adds an entry only for a missing operator. The
        /// logged-in operator gets a copy of Helper.companies, and any other operator is read from
        /// the companies table by WlOperatorID.
        /// </summary>
        private void FillCompanies()
        {
                if (OperatorCompanies == null)
                {
                OperatorCompanies = new Dictionary<int,List<Company>>();
                }
            if (!OperatorCompanies.ContainsKey(SelectedWlOperatorID))
                {
                if (SelectedWlOperatorID == _loginOperatorId)
                {
                    OperatorCompanies[SelectedWlOperatorID] = Helper.companies.ToList();
                }
                else
                {
                    string tableName = $"companies";
                    DataTable dataTable = MDIMain.GetDataTable($"SELECT * FROM {tableName} WITH(NOLOCK) WHERE WlOperatorID = {SelectedWlOperatorID}");
                    OperatorCompanies[SelectedWlOperatorID] = Helper.GetElbeLixCompaniesFromDataTable(dataTable);
                }
            }
            }

        /// <summary>
        /// Clears employee checks with the handler muted, swaps in the current operator's companies
        /// and unchecks them. setRefresh is captured before the swap, so it reflects whether the
        /// user had any company checked.
        /// </summary>
        private void SetCompanies()
        {
            if (checkedComBoEmployee.Visible)
            {
                employeeEventEnabled = false;
                ClearCheckedEmployees();
                employeeEventEnabled = true;

            }

            bool setRefresh = false;
            if (radFilterViewCompanyItem1.CheckedCount == 0)
                setRefresh = true;

            radFilterViewCompanyItem1.SetCompanies(CompaniesForCombo);
            radFilterViewCompanyItem1.UnSelectCheckBox();



            if (setRefresh)
                {
                    if (RadMain.Instance.Currentprogram != null)
                        RadMain.Instance.Currentprogram.MdiChild.OnRefresh();
                }            

        }

        /// <summary>
        /// Login operator 1 gets every operator without a Tombstone; others get only their own row,
        /// which is then preselected. A blank row at index 0 allows "no operator", which
        /// SelectedWlOperatorID maps to 0.
        /// </summary>
        private void FillWlOperators()
        {
            string where = Helper.loginResult.System.WLOperatorId == 1 ? "WHERE Tombstone is null" : " WHERE ID = " + _loginOperatorId;

            DataTable wlOperators =  MDIMain.GetDataTable($"SELECT * FROM WLOperators WITH(NOLOCK) {where} ORDER BY Name asc");
            wlOperators.Rows.InsertAt(wlOperators.NewRow(), 0);
            comBoWloperator.ValueMember = "ID";
            comBoWloperator.DisplayMember = "Name";
            comBoWloperator.DataSource = wlOperators;
            
            if (Helper.loginResult.System.WLOperatorId != 1)
            {
                comBoWloperator.SelectedValue = _loginOperatorId;
            }

        }


        /// <summary>
        /// Builds a condition on alias l. With no company checked and operator 7 selected it gives
        /// l.Company in the companies with WLOperatorID 7. With checked company 12 it gives
        /// l.Company = 12. An element 0 of -1, or 0 with nothing checked, returns an empty string
        /// before the employee clause.
        /// </summary>
        public string GetWhereCondition(TableEditParam param)
        {
            // Refreshes the column name from the Tag's CompanyField before the clauses below use
            // it.
            FillComBoColumnName();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            List<object> oids = GetCheckedValues();
            // Element 0 is either the operator ID or the first checked company value, and this
            // cast needs it to be a boxed int.
            int Oid = (int)oids[0];
            if (Oid == -1)
            {
                return sb.ToString();
            }

            if (radFilterViewCompanyItem1.CheckedCount==0)
            {
                if (Oid > 0)
                {
                    sb.AppendFormat("  l.{0} in  (SELECT ID FROM [PBXdata].[dbo].[Companies] C WHERE C.WLOperatorID = {1} )",advanceCompanyComBo.ColumnName, Oid);
                }
                  else
                {
                    return sb.ToString();
                }
            }
          

            else if (Oid > 0)
            {
                sb.AppendFormat("l.{0} = " + Oid, advanceCompanyComBo.ColumnName);
            }
            else
            {
                sb.AppendFormat("l.{0} IS NULL ", advanceCompanyComBo.ColumnName);
            }

            // Added only when the employee controls are visible and at least one employee is
            // checked, e.g. "AND l.EmployeeID in (3,8)".
            if (checkedComBoEmployee.Visible && checkedComBoEmployee.CheckedItems.Count>0)
            {
                List<object> employyeeIds = checkedComBoEmployee.CheckedItems.Select(c => c.Value).ToList();
                sb.AppendFormat("  AND  l.EmployeeID in ({0})", string.Join(",",employyeeIds));
            }
            return sb.ToString();
         }

        
        /// <summary>
        /// Keeps the current column name, initially "Company", when the Tag has no non-blank
        /// CompanyField.
        /// </summary>
        private void FillComBoColumnName()
        {
            if (Parameters != null && Parameters.ContainsKey("CompanyField") && !string.IsNullOrWhiteSpace(Parameters["CompanyField"]))
                advanceCompanyComBo.ColumnName = Parameters["CompanyField"];
        }
        /// <summary>
        /// Null when Tag isn't a string dictionary; every caller here checks for null before
        /// reading a key.
        /// </summary>
        private Dictionary<string, string> Parameters
        {
            get
            {
                return Tag as Dictionary<string, string>;
            }
        }

        /// <summary>
        /// Sends the checked employee IDs as an EmployeeId filter and refreshes the current
        /// program, if there is one.
        /// </summary>
        private void checkedComBoEmployee_ItemCheckedChanged(object sender, RadCheckedListDataItemEventArgs e)
        {
            if (!employeeEventEnabled)
                return;

            if (RadMain.Instance.Currentprogram != null)
            { 
                List<string> selectedEmployees = GetCheckedEmployees();
                RadMain.Instance.Currentprogram.MdiChild.OnFiltering("EmployeeId", selectedEmployees);
                RadMain.Instance.Currentprogram.MdiChild.OnRefresh();
            }

        }

        /// <summary>
        /// Both callers mute employeeEventEnabled around this call, so clearing the selection does
        /// not send a filter.
        /// </summary>
        private void ClearCheckedEmployees()
        {
            checkedComBoEmployee.Text = string.Empty;
            checkedComBoEmployee.SelectedValue = null;
        }

        private List<string> GetCheckedEmployees()
        {
            List<string> values = new List<string>();
            foreach (RadListDataItem item in checkedComBoEmployee.CheckedItems)
            {
                // An item whose value is null adds a null entry rather than being skipped.
                values.Add(item.Value?.ToString());
            }
            return values;
        }

        public void OnCompanyChanged(MyjalvoTraSystem program)
        {

        }

        public void SetDataSource(DataTable dataTable)
        {
            DataSource = dataTable;
        }
    }

}
