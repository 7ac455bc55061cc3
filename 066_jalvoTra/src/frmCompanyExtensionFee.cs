/*
 * Shows a pivot of the monthly fees for the current white-label operator's open companies, either
 * for one company or for all of them. Fill runs a five-branch UNION query for extensions, DDIs,
 * faxes, financial lines and DraviLor lines, adds description columns to each row, and binds the
 * table to the pivot grid. The pivot layout is set up once on load, from the user's last saved
 * layout file if it exists or otherwise from LoadDefaultLayout. Later, SaveLayout and LoadLayout
 * let the user store and restore layouts as XML files. The last company passed to Fill decides
 * whether a company change triggers a refill.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace jalvoTra

{
    public partial class frmCompanyExtensionFee : mdiChild
    {
        /// <summary>
        /// Lookup table for the EconomicSystems rows, fetched on the first Fill and reused for the
        /// life of the form.
        /// </summary>
        private DataTable _economicSystems;
        /// <summary>
        /// Lookup table for the PhoneTypes rows, fetched on the first Fill and reused to turn a
        /// phone type name into its Description.
        /// </summary>
        private DataTable _phoneTypes;        
        /// <summary>
        /// Company id of the last Fill: -1 means the grid shows all companies, and OnCompanyChanged
        /// then leaves the grid as it is.
        /// </summary>
        private int _lastFilledCompany = -1;
        public frmCompanyExtensionFee()
        {
            InitializeComponent();                       
        }

        private void GetEconomics()
        {
            if (_economicSystems == null)
                _economicSystems = MDIMain.GetDataTable("SELECT * From EconomicSystems with(nolock)");
        }
        private void GetPhoneTypes()
        {
            if (_phoneTypes == null)
                _phoneTypes = MDIMain.GetDataTable("SELECT * From [PhoneTypes] with(nolock)");
        }
        /// <summary>
        /// Loads the fee rows for one company, or for every open company of the operator when the
        /// id is not positive, and binds them to the pivot grid. The wait form stays up from the
        /// query until binding is done.
        /// </summary>
        public void Fill(int company)
        {
            _lastFilledCompany = company;
            ShowWaitForm();
            GetEconomics();
            GetPhoneTypes();
            // The first SELECT gives the column names for the whole UNION, so PhoneType comes only
            // from SIP extensions and is '' in the other four branches. Each Fee has DiscountPct
            // percent taken off. The Financials fee also has Cost taken off and is then multiplied
            // by Count. The DraviLor fee is its own price, or else the product's monthly fee,
            // minus its own cost, or else the product's monthly cost. {0} is the operator id and
            // {1} the optional company filter, repeated in every branch.
            var sql =
                 @"SELECT        
							Companies.Id AS CompanyId,Companies.Name AS Company, Companies.Country, Companies.EconomicSystemID,
							convert(varchar,SIPExtensions.Extension) AS 'Text', SIPExtensions.Name, 
							ExtensionFees.ExtensionType AS 'Type', ExtensionFees.InvoiceCompanyID,
							ExtensionFees.DiscountPct as 'Discount %', ExtensionFees.Fee-(ExtensionFees.Fee*(ExtensionFees.DiscountPct /100)) AS 'Fee',
							SipExtensions.PhoneType as 'PhoneType'
						FROM            
							Companies with (nolock)  INNER JOIN
							SIPExtensions  with (nolock)   ON Companies.ID = SIPExtensions.Company INNER JOIN
							ExtensionFees  with (nolock)  ON Companies.ID = ExtensionFees.Company 
						WHERE 
							ExtensionType='Extension' AND
							Companies.Closed is null AND
							Companies.WloperatorId = {0}
							{1}
						UNION ALL

						SELECT        
							Companies.ID AS CompanyId, Companies.Name AS Company, Companies.Country, Companies.EconomicSystemID,
							convert(varchar,DDI.Extension), DDI.DDI, 
							ExtensionFees.ExtensionType, ExtensionFees.InvoiceCompanyID,
							ExtensionFees.DiscountPct as 'Discount %', ExtensionFees.Fee-(ExtensionFees.Fee*(ExtensionFees.DiscountPct /100)) AS 'Fee',
							''

						FROM            
							Companies with (nolock)  INNER JOIN
							ExtensionFees with (nolock)  ON Companies.ID = ExtensionFees.Company INNER JOIN
							DDI with (nolock)  ON Companies.ID = DDI.Company
						WHERE        
							ExtensionFees.ExtensionType = 'DDI' AND
							Companies.Closed is null AND
							Companies.WloperatorId = {0}
							{1}
						UNION ALL

						SELECT        
							Companies.ID AS CompanyId, Companies.Name AS Company, Companies.Country,  Companies.EconomicSystemID,
							convert(varchar,Faxes.Extension), Faxes.FromName,
							ExtensionFees.ExtensionType, ExtensionFees.InvoiceCompanyID,
							ExtensionFees.DiscountPct as 'Discount %', ExtensionFees.Fee-(ExtensionFees.Fee*(ExtensionFees.DiscountPct /100)) AS 'Fee',
							''
						FROM            
							Companies with (nolock)  INNER JOIN
							ExtensionFees with (nolock)  ON Companies.ID = ExtensionFees.Company INNER JOIN
							Faxes with (nolock)  ON Companies.ID = Faxes.Company
						WHERE        
							ExtensionFees.ExtensionType = 'Fax' AND
							Companies.Closed is null AND
							Companies.WloperatorId = {0}
							{1}

						UNION ALL

						SELECT
							 Companies.Id AS CompanyId,Companies.Name AS Company, Companies.Country, Companies.EconomicSystemID,
							 Financials.Text AS 'Text', '' as 'Name', 
							 'Financials' AS 'Type', Financials.InvoiceCompanyID,
							 Financials.DiscountPct as 'Discount %', (Financials.Fee-(Financials.Fee*(Financials.DiscountPct /100))-ISNULL(Financials.Cost,0) )* Financials.[Count] AS 'Fee',
							 ''
						FROM            Financials  with (nolock)   INNER JOIN
										Companies with (nolock)   ON Financials.Company = Companies.ID
						WHERE 
							(
								Startdate IS NULL 
								OR 
								StartDate < CAST(GETDATE() AS DATE )
							) 
							AND	Financials.Closed IS null AND
							Companies.Closed is null AND
							Companies.WloperatorId = {0}
							{1}
						UNION ALL
						
						SELECT
							 Companies.Id AS CompanyId,Companies.Name AS Company, Companies.Country, Companies.EconomicSystemID,
							 ISNULL(DraviLor.LineID,'')+ ' ' + ISNULL(DraviLor.InvoiceText,Products.Name) AS 'Text', '' as 'Name', 	                         
							 'DraviLor' AS 'Type', DraviLor.InvoiceCompanyID,
							 0 as 'Discount %', ISNULL(DraviLor.Price,Products.MonthlyFee)- ISNULL(DraviLor.Cost,Products.MonthlyCost) AS 'Fee',
							 ''
						FROM
							DraviLor with (nolock) INNER JOIN
							Companies with (nolock)  ON DraviLor.Company = Companies.ID INNER JOIN
							Products with (nolock) ON Dravilor.ProductID = Products.ID
						WHERE 
							(
								Startdate IS NULL 
								OR 
								StartDate < CAST(GETDATE() AS DATE )
							) 
							AND	DraviLor.Closed IS null AND
							Companies.Closed is null AND
							Companies.WloperatorId = {0}
							{1}"
                      ;
            string whereSql = string.Empty;
            // Zero or negative ids, such as the -1 from FillAll, add no filter, so every open
            // company of the operator is returned.
            if (company > 0)
            {
                whereSql = string.Format("  AND Companies.ID = {0}", company);
            }
            sql = string.Format(sql, Helper.loginResult.System.WLOperatorId, whereSql);


            var ds = MDIMain.GetDataTable(sql);
            // These columns are added to the returned table and filled row by row below, so the
            // pivot can group on readable "id-name" values.
            ds.Columns.Add("CompanyDesc");
            ds.Columns.Add("InvoiceCompanyDesc");
            ds.Columns.Add("ExtensionDesc");
            ds.Columns.Add("EconomicSystemDesc");

            foreach (DataRow dr in ds.Rows)
            {
                dr["CompanyDesc"] = string.Format("{0}-{1}", dr["CompanyId"], dr["Company"]);
                // A DDI row shows only its DDI number. Financials and DraviLor rows keep their
                // text as it is. Extension and fax rows become "extension-name", for example
                // "201-Reception".
                if (dr["Type"].ToString() == "DDI")
                    dr["Text"] = dr["Name"].ToString();
                else if (dr["Type"].ToString() == "Financials" || dr["Type"].ToString() == "DraviLor")
                    dr["Text"] = dr["Text"];
                else
                    dr["Text"] = string.Format("{0}-{1}", dr["Text"], dr["Name"]);

                // Takes the first EconomicSystems row whose ID matches the row's EconomicSystemID,
                // to build "id-name" for the economic system.
                var es = _economicSystems.Select(string.Format("ID={0}", dr["EconomicSystemID"]))[0];
                dr["EconomicSystemDesc"] = string.Format("{0}-{1}", dr["EconomicSystemID"], es["Name"]);

                if (dr["InvoiceCompanyID"] != DBNull.Value)
                {
                    int invCompId = (int)dr["InvoiceCompanyID"];
                    // Looks in the cached Helper.companies list first, and asks
                    // Helper.GetCompanyName for the name only when the invoice company is not in
                    // that list.
                    var c = Helper.companies.Where(x => x.Id == invCompId).FirstOrDefault();
                    if (c == null)
                    {
                        var name = Helper.GetCompanyName(invCompId);
                        dr["InvoiceCompanyDesc"] = string.Format("{0}-{1}", invCompId, name);
                    }
                    else
                    {
                        dr["InvoiceCompanyDesc"] = string.Format("{0}-{1}", c.Id, c.name);
                    }                    
                }
                else
                {
                    // Rows without an invoice company get an empty description, not DBNull.
                    dr["InvoiceCompanyDesc"] = "";
                }

                // The '' that the UNION puts in every non-extension branch ends up here, so all
                // DDI, fax, Financials and DraviLor rows show "No PhoneType Data".
                if (dr["PhoneType"].ToString() != string.Empty)
                {
                    string phoenType = dr["PhoneType"].ToString();

                    // Single quotes are doubled so the name can go inside the quoted
                    // DataTable.Select filter. If no PhoneTypes row matches, the raw name stays in
                    // the cell.
                    DataRow[] pt = _phoneTypes.Select(string.Format("Name='{0}'", phoenType.Replace("'", "''")));
                    if (pt.Length > 0)
                    {
                        dr["PhoneType"] = pt[0]["Description"].ToString();
                    }
                }
                else
                {
                    dr["PhoneType"] = "No PhoneType Data";
                }

            }
            // Name has already been merged into Text, so it is dropped and the pivot does not
            // offer it as a field.
            ds.Columns.Remove("Name");
            pvtgrdExtensionFee.DataSource = ds;
            HideWaitForm();
        }

        /// <summary>
        /// Sets up the built-in layout: rows nested as Type, then company, then text, with Fee
        /// counted, summed and averaged. The aggregates are placed on the row axis, and only the
        /// column headers auto-expand.
        /// </summary>
        public void LoadDefaultLayout()
        {         
            //Row Group
            pvtgrdExtensionFee.RowGroupDescriptions.Clear();
            // Both collections are cleared first so that calling this again does not add a second
            // copy of each group or aggregate.
            pvtgrdExtensionFee.AggregateDescriptions.Clear();
            pvtgrdExtensionFee.RowGroupDescriptions.Add(new Telerik.Pivot.Core.PropertyGroupDescription
            {
                PropertyName = "Type",
                GroupComparer = new Telerik.Pivot.Core.GroupNameComparer()
            });

            pvtgrdExtensionFee.RowGroupDescriptions.Add(new Telerik.Pivot.Core.PropertyGroupDescription
            {
                PropertyName = "CompanyDesc",
                GroupComparer = new Telerik.Pivot.Core.GroupNameComparer()
            });

            pvtgrdExtensionFee.RowGroupDescriptions.Add(new Telerik.Pivot.Core.PropertyGroupDescription
            {
                PropertyName = "Text",
                GroupComparer = new Telerik.Pivot.Core.GroupNameComparer()
            });


            // The order here sets the aggregate indexes used by the MouseDown sort: Count is 0,
            // Sum is 1 and Average is 2.
            pvtgrdExtensionFee.AggregateDescriptions.Add(new Telerik.Pivot.Core.PropertyAggregateDescription
            {
                PropertyName = "Fee",
                AggregateFunction = Telerik.Pivot.Core.Aggregates.AggregateFunctions.Count,
                StringFormat = "#,##0"
            });
            pvtgrdExtensionFee.AggregateDescriptions.Add(new Telerik.Pivot.Core.PropertyAggregateDescription
            {
                PropertyName = "Fee",
                AggregateFunction = Telerik.Pivot.Core.Aggregates.AggregateFunctions.Sum,
                StringFormat = "#,##0.00"
            });

            pvtgrdExtensionFee.AggregateDescriptions.Add(new Telerik.Pivot.Core.PropertyAggregateDescription
            {
                PropertyName = "Fee",
                AggregateFunction = Telerik.Pivot.Core.Aggregates.AggregateFunctions.Average,
                StringFormat = "#,##0.00"
            });
            //One and the same fields can be used more than once in aggregation          

            pvtgrdExtensionFee.AutoExpandColumnHeaders = true;
            pvtgrdExtensionFee.AutoExpandRowHeaders = false;
            pvtgrdExtensionFee.AggregatesPosition = Telerik.Pivot.Core.PivotAxis.Rows;
            pvtgrdExtensionFee.ErrorString = "Error";
            pvtgrdExtensionFee.EmptyValueString = "No Data";

        }

        public void FillAll()
        {
            Fill(-1);
        }

        public void FillThis()
        {
            // Fills the grid for the company currently selected in Helper.company.
            Fill(Helper.company.Id);
        }


        /// <summary>
        /// The layout is applied before the data is bound. The blank SelectedRow comes from a new
        /// DataTable with no columns.
        /// </summary>
        private void frmCompanyExtensionFee_Load(object sender, EventArgs e)
        {
            LoadLastSavedLayout();            
            

            this.SelectedRow = new DataTable().NewRow();
            pvtgrdExtensionFee.PivotGridElement.RowHeadersLayout = Telerik.WinControls.UI.PivotLayout.Compact;
            FillThis();


            this.pvtgrdExtensionFee.PivotGridElement.ShowFilterArea = true;
            

        }

        /// <summary>
        /// A company change refills the grid only when it was showing a single company, so an
        /// all-companies view stays as it is.
        /// </summary>
        public override void OnCompanyChanged()
        {
            if (_lastFilledCompany>0)
            {
                FillThis();
            }           
        }

        /// <summary>
        /// Path of the per-user "last layout" file in the Personal folder, named by the login's
        /// user ID. LoadLastSavedLayout reads it and SaveLayout writes it.
        /// </summary>
        private string GetLayoutPath()
        {
            var folderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            var fileName = string.Format("ipn.ExtensionFee.last.{0}.xml", Helper.loginResult.UserLogin.ID);
            var fullPath = Path.Combine(folderPath, fileName);
            return fullPath;
        }
        
        /// <summary>
        /// The suggested file name for a manual save carries a yyyyMMddHHmmss timestamp, so each
        /// save proposes a new name.
        /// </summary>
        private string GetLayoutSavePath()
        {
            var folderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            var fileName = string.Format("ipn.ExtensionFee.{0}.xml", DateTime.Now.ToString("yyyyMMddHHmmss"));
            var fullPath = Path.Combine(folderPath, fileName);
            return fullPath;
        }


        /// <summary>
        /// The layout is written twice: once to the file the user chose, and once to the per-user
        /// last-layout path, so the next form load restores it. A cancelled dialog (empty name)
        /// saves nothing.
        /// </summary>
        public void SaveLayout()
        {
            var lastlayoutPath = GetLayoutSavePath();
            
            var fileName = Helper.ShowSaveFileDialog(lastlayoutPath, Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Layout File (*.xml)|*.xml");

            if (!string.IsNullOrEmpty(fileName))
            {
                this.pvtgrdExtensionFee.SaveLayout(fileName);

                var lastLoadedPath = GetLayoutPath();
                this.pvtgrdExtensionFee.SaveLayout(lastLoadedPath);
            }            
        }

        private void LoadLastSavedLayout()
        {
            var lastlayoutPath = GetLayoutPath();
            
            if (File.Exists(lastlayoutPath))
            {
                this.pvtgrdExtensionFee.LoadLayout(lastlayoutPath);
            }
            else
            {
                LoadDefaultLayout();
            }
        }

        public void LoadLayout()
        {            
            var fileName = Helper.OpenFileDialog("Open Layout", "Layout Files (*.xml)|*.xml");

            // A cancelled dialog or a missing file resets the grid to the default layout.
            if (File.Exists(fileName))
            {
                // The current groups and aggregates are cleared before loading so the file's
                // descriptions replace them and are not added to them.
                pvtgrdExtensionFee.RowGroupDescriptions.Clear();
                pvtgrdExtensionFee.AggregateDescriptions.Clear();


                this.pvtgrdExtensionFee.LoadLayout(fileName);
                this.pvtgrdExtensionFee.ReloadData();
            }
            else
            {
                LoadDefaultLayout();
            }
        }

        private void pvtgrdExtensionFee_CellFormatting(object sender, Telerik.WinControls.UI.PivotCellEventArgs e)
        {
            // Right-aligns every cell whose column name contains "Fee", which covers the Fee
            // aggregate columns.
            if (e.CellElement.Column.Name.Contains("Fee"))
            {
                e.CellElement.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            }
        }

        /// <summary>
        /// A left or middle click on a header whose text matches an aggregate's DisplayName flips
        /// the sort order of the outermost row group. That group is then ordered by the grand total
        /// of the clicked aggregate.
        /// </summary>
        private void pvtgrdExtensionFee_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right) return;
            
            var groupElement = this.pvtgrdExtensionFee.PivotGridElement.ElementTree.GetElementAtPoint(e.Location) as PivotGroupElement;

            if (groupElement == null) return;
            if (this.pvtgrdExtensionFee.RowGroupDescriptions.Count == 0) return;

            // The counter is increased before the comparison, so the first aggregate has index 0.
            // In the default layout, clicking the Sum header gives index 1.
            int aggerateIndex = -1;
            foreach (var item in this.pvtgrdExtensionFee.AggregateDescriptions)
            {
                aggerateIndex++;
                if (item.DisplayName == groupElement.Text)
                {
                    var rowGroup = (Telerik.Pivot.Core.PropertyGroupDescription)this.pvtgrdExtensionFee.RowGroupDescriptions[0];
                    // Any order other than Descending, including the starting one, becomes
                    // Descending, so the first click sorts from the largest total.
                    if (rowGroup.SortOrder == Telerik.Pivot.Core.SortOrder.Descending)
                        rowGroup.SortOrder = Telerik.Pivot.Core.SortOrder.Ascending;
                    else
                       rowGroup.SortOrder = Telerik.Pivot.Core.SortOrder.Descending;

                    rowGroup.GroupComparer = new Telerik.Pivot.Core.GrandTotalComparer
                    {
                        AggregateIndex = aggerateIndex
                    };
                    this.pvtgrdExtensionFee.ReloadData();
                }                
            }                                 

        } 
    
    }

}
