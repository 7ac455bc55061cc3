/*
 * Displays the change history recorded for one table in a Telerik grid, with an optional filter by
 * column name. On Load, a background query fills the column drop-down with the distinct column
 * names stored for the table. Picking a name, or unchecking the check box, builds a history query
 * through GetViewHistorySql and binds the result via SetDataSoruce. The SQL text is assembled from
 * foreign-key relation rows and the caller-supplied Filter, FilterTableRowID and FilterNULLS
 * strings, while values travel in parametersValues. ShowWaitCursor and HideWaitCursor bracket each
 * query and toggle _enableEvents, so selection changes made by code start no query.
 */
using jalvoTra;
using Telerik.WinControls.UI;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using Translations;
using DocumentHelper.DevEx;

namespace jalvano.DataHistory
{
    public class ViewHistory : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Column shared by the history and relation tables. It is used to match Tasks description
        /// rows, to narrow relation rows, and to hide or show the column in the grid.
        /// </summary>
        const string _columnName = "ColumnName";
        private RadGridView radGridView1;
        private Panel panel1;
        private RadCheckBox chkColumnName;
        private RadDropDownList cmbColumnName;
        /// <summary>
        /// Cleared while a query runs or the combo source is rebound, so a SelectedIndexChanged
        /// raised by code does not start another query.
        /// </summary>
        private bool _enableEvents = true;
        /// <summary>
        /// Language the grid was last translated into. It starts null, so the first bind always
        /// translates.
        /// </summary>
        private string _lang = null;
        private readonly string[] _hideColumns = { "ID", "WLOperatorID", "Company", "TableName", "Identifier" };
        private string _tableName = null;
        public Dictionary<object, object> parametersValues = new Dictionary<object, object>();
        private System.ComponentModel.IContainer components = null;

        public ViewHistory(string tablename)
        {
            InitializeComponent();
            _tableName = tablename;
            // Filter is spliced verbatim into the first WHERE group of the history query, so any
            // text set later must begin with its own connective, such as AND.
            Filter = "";
            TranslationsWinForm.FormTranslations.TranslateForm(this.Controls);
        }
        /// <summary>
        //Use to name the user control instead of public string Text
        /// </summary>
        public override string Text
        {
            get
            {
                // Strips one trailing s, matched case-insensitively; for example "Tasks" becomes
                // "Task". The name is translated only when an identifier is present; otherwise the
                // untranslated singular name is returned.
                var tableName = _tableName.ToLower().EndsWith("s") ? _tableName.Remove(_tableName.Length - 1) : _tableName;
                if (!string.IsNullOrWhiteSpace(IdentifierValue))
                    return tableName.GetTranslation() + " : " + IdentifierValue;
                else
                    return tableName;
            }
        }
        /// <summary>
        //Use to add a WHERE statement to the query
        /// </summary>
        public string Filter
        {
            get;
            set;
        }
        public string IdentifierValue
        {
            get;
            set;
        }
        /// <summary>
        //Use to Write more WHERE staments
        /// </summary>
        public string FilterTableRowID
        {
            // Appended verbatim to the second WHERE group, which is ORed with the first. Both
            // groups already exclude Password rows and restrict to @TableName.
            get;
            set;
        }
        /// <summary>
        //Use to add IS NULL or OR IS NULL statmenets to the WHERE
        /// </summary>
        public string FilterNULLS
        {
            // Placed between the derived table alias and the final ORDER BY, so it has to supply
            // its own WHERE keyword.
            get;
            set;
        }
        public int TableRowID
        {
            // Zero counts as unset, and @TableRowID is then not added to the parameters.
            get;
            set;
        }
        private async void ViewHistory_Load(object sender, EventArgs e)
        {
            try
            {
                ShowWaitCursor();
                DataTable dtColumnName = null;
                // For SIPExtensions, IPNumber is listed under the display name 'MAC adresse'.
                // Ordering uses the alias so the renamed entry sorts in place.
                var filterSelect = _tableName == "SIPExtensions" ? "CASE WHEN Columnname = 'IPNumber' THEN 'MAC adresse' ELSE ColumnName END Name" : "Columnname Name";
                var orderBy = _tableName == "SIPExtensions" ? "ORDER BY Name" : "ORDER BY Columnname";
                string sql = "SELECT DISTINCT " + filterSelect + " FROM [PBXCommon].[dbo].[DataHistory] WITH(NOLOCK) WHERE tablename = @TableName " + orderBy;
                // The query runs on a pool thread. The control may be disposed meanwhile, hence
                // the validity check before the combo is touched.
                await System.Threading.Tasks.Task.Run(()=> {
                    dtColumnName = MDIMain.GetDataTable(sql, new object[] { "@TableName", _tableName });
                });
                if (Helper.IsControlValid(this))
                {
                    SetColumnNameComboSource(dtColumnName);
                }
            }
            finally { HideWaitCursor(); }
        }
        /// <summary>
        /// Checking only enables the combo. Unchecking disables it, clears the selection, and loads
        /// the history for all columns with the ColumnName column shown.
        /// </summary>
        private void chkColumnName_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            if (chkColumnName.CheckState == System.Windows.Forms.CheckState.Checked)
            {
                cmbColumnName.Enabled = true;
            }
            else if (chkColumnName.CheckState == System.Windows.Forms.CheckState.Unchecked)
            {
                try
                {
                    cmbColumnName.Enabled = false;
                    // Setting -1 raises SelectedIndexChanged, which returns early on position -1.
                    cmbColumnName.SelectedIndex = -1;
                    ShowWaitCursor();
                    DataTable result = null;
                    var Sql = GetViewHistorySql();
                    result = MDIMain.GetDataTable(Sql, parametersValues.Keys.Concat(parametersValues.Values).ToArray());
                    SetDataSoruce(result, parametersValues, true);
                }
                finally { HideWaitCursor(); }
            }
        }
        private void cmbColumnName_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            // Position -1 comes from clearing the selection, and _enableEvents is false during
            // queries and rebinds.
            if (!_enableEvents || e.Position == -1) { return; }
            try
            {
                ShowWaitCursor();
                DataTable result = null;
                // The item's display text is the column name, possibly the 'MAC adresse' alias
                // that GetViewHistorySql maps back to IPNumber.
                var Sql = GetViewHistorySql(cmbColumnName.Items[e.Position].DisplayValue.ToString());
                result = MDIMain.GetDataTable(Sql, parametersValues.Keys.Concat(parametersValues.Values).ToArray());
                SetDataSoruce(result, parametersValues);
            }
            finally { HideWaitCursor(); }
        }
        private void SetDataSoruce(DataTable dataTable, Dictionary<object, object> parametersValues, bool showColumnName = false)
        {
            if (!Helper.IsControlValid(this)) { return; }
            if (radGridView1.DataSource != null)
            {
                ((DataTable)radGridView1.DataSource).Rows.Clear();
            }
            // Task description values are converted from HTML to plain text before they are bound.
            if (_tableName == "Tasks")
            {
                HandleHtmlProblemInTasks(dataTable);
            }
            radGridView1.DataSource = dataTable;
            Helper.HideDefaultColumns(radGridView1.MasterTemplate, _hideColumns);
            // The ColumnName column is shown only for the all-columns view; after a single-column
            // pick every row would hold the same name.
            radGridView1.MasterTemplate.Columns[_columnName].IsVisible = showColumnName;
            Helper.AutoResizeGrid(radGridView1.MasterTemplate);
            // Retranslates only when the current language differs from the one last applied.
            if (_lang != Translation.CurrentLanguage)
            {
                _lang = Translation.CurrentLanguage;
                TranslationsWinForm.FormTranslations.TranslateForm(this.Controls);
            }
        }

        private void HandleHtmlProblemInTasks(DataTable dataTable)
        {
            foreach (DataRow row in dataTable.Rows)
            {
                if (row[_columnName].ToString() == "Description")
                {
                    row["OldValue"] = DocumentConverter.ConvertHtmlToPlainText(row["OldValue"].ToString());
                    row["NewValue"] = DocumentConverter.ConvertHtmlToPlainText(row["NewValue"].ToString());
                }
            }
        }

        private void ShowWaitCursor()
        {
            if (Helper.IsControlValid(this))
            {
                // The check box is disabled too, so the filter cannot be toggled mid-query.
                // Refresh repaints at once because the unchecked and selection paths run their
                // query on the UI thread.
                this.Cursor = Cursors.WaitCursor;
                radGridView1.UseWaitCursor = true;
                chkColumnName.Enabled = false;
                this.Refresh();
                _enableEvents = false;
            }
        }
        private void HideWaitCursor()
        {
            if (Helper.IsControlValid(this))
            {
                this.Cursor = Cursors.Default;
                radGridView1.UseWaitCursor = false;
                chkColumnName.Enabled = true;
                this.Refresh();
                _enableEvents = true;
            }
        }

        private void SetColumnNameComboSource(DataTable dtColumnName)
        {
            // Events are suppressed so binding the source and resetting the selection to -1 fire
            // no history query. The fresh BindingContext keeps the combo's position independent of
            // other controls bound to the same table.
            _enableEvents = false;
            cmbColumnName.BindingContext = new BindingContext();
            cmbColumnName.DisplayMember = "Name";
            cmbColumnName.ValueMember = "Name";
            cmbColumnName.DataSource = dtColumnName;
            cmbColumnName.SelectedIndex = -1;
            _enableEvents = true;
        }
        private string GetViewHistorySql(string columnName = null)
        {
            // Each relation row names, per column, a foreign table whose display member replaces
            // the raw stored value. Rows with IsViewHistoryRelation set are skipped.
            DataTable dt = MDIMain.GetDataTable(@"SELECT TableName, ColumnName, ForeignDatabase, ForeignTable, ForeignValueMember, ForeignDisplayMember  
                                                                FROM DataHistoryTableRelations WITH (NOLOCK) 
                                                                WHERE  IsViewHistoryRelation IS NULL 
                                                                AND TableName = @TableName", new object[] { "@TableName", _tableName });

            var foreighJoinStatementList = dt.AsEnumerable().ToList();
            string colStatement = null;

            //Handle IPNumber Standardization
            columnName = (columnName == "MAC adresse" && _tableName == "SIPExtensions") ? "IPNumber" : columnName;

            // With a column chosen, both the WHERE text and the relation rows are narrowed to that
            // column; otherwise every relation row for the table gets joins.
            if (!string.IsNullOrWhiteSpace(columnName))
            {
                colStatement = " AND d.ColumnName = @Columnname ";
                parametersValues["@Columnname"] = columnName;
                foreighJoinStatementList = foreighJoinStatementList.Where(x => x.Field<string>(_columnName) == columnName).ToList();
            }

            string foreignFilter = string.Empty; 
            var oldValList = new List<string>();
            var newValList = new List<string>();
            string oldValueFilter = "d.OldValue";
            string newValueFilter = "d.NewValue";

            // Each relation row adds two LEFT JOINs with growing aliases (o/n, then oo/nn, and so
            // on), one for the old value and one for the new. The CASE lets a join match only
            // history rows of its own column, and the foreign key is cast to varchar to compare
            // with the stored text.
            if (foreighJoinStatementList.Any())
            {
                string iOld = "";
                string iNew = "";

                foreach (var joinStatement in foreighJoinStatementList)
                {
                    iOld += "o";
                    iNew += "n";
                    var foreignDatabase = string.IsNullOrWhiteSpace(joinStatement["ForeignDatabase"].ToString()) ? "PBXdata.dbo." + joinStatement["ForeignTable"].ToString() : joinStatement["ForeignDatabase"].ToString() + ".dbo." + joinStatement["ForeignTable"].ToString();

                    foreignFilter += " LEFT JOIN " + foreignDatabase + " as " + iOld + " on CASE WHEN d.ColumnName = '" + joinStatement[_columnName].ToString() + "' THEN d.OldValue ELSE NULL END = cast(" + iOld + "." + joinStatement["ForeignValueMember"].ToString() + @" as varchar) 
                                 LEFT JOIN " + foreignDatabase + " as " + iNew + " on CASE WHEN d.ColumnName = '" + joinStatement[_columnName].ToString() + "' THEN d.NewValue ELSE NULL END = cast(" + iNew + "." + joinStatement["ForeignValueMember"].ToString() + @" as varchar)
";

                    oldValList.Add(iOld + "." + joinStatement["ForeignDisplayMember"].ToString());
                    newValList.Add(iNew + "." + joinStatement["ForeignDisplayMember"].ToString());
                }

                // COALESCE takes the first joined display value that matched and falls back to the
                // raw value. For example, two relations give COALESCE(o.<display>, oo.<display>,
                // d.OldValue) as OldValue.
                oldValueFilter = "COALESCE(" + string.Join(",", oldValList) + ", " + oldValueFilter + ") as OldValue";
                newValueFilter = "COALESCE(" + string.Join(",", newValList) + ", " + newValueFilter + ") as NewValue";
            }



            // The inner query keeps the 500 newest matching rows by Lastedit. newTableRowId falls
            // back to the smallest TableRowID among the matching rows when a row has none. The
            // outer query orders by LastEdit again.
            string sql = @"
SELECT TOP 500 
      viewHistory.WLOperatorID
    , viewHistory.Company
    , viewHistory.TableName
    , viewHistory.ColumnName
    , viewHistory.Identifier
    , viewHistory.Event
    , viewHistory.OldValue
    , viewHistory.NewValue
    , viewHistory.Lastedit
    , viewHistory.LastEditUser
    , viewHistory.TableRowID FROM 
        (
            SELECT TOP 500 
                d.WLOperatorID
                , d.Company
                , d.TableName
                , CASE WHEN d.ColumnName = 'IPNumber'and d.TableName = 'SIPExtensions' THEN 'MAC adresse' ELSE d.ColumnName END AS ColumnName
                , d.Identifier
                , d.Event
                , " + oldValueFilter + @"
                , " + newValueFilter + @"
                , d.Lastedit
                , d.LastEditUser
                , d.TableRowID
                , ISNULL(d.TableRowID, MIN(d.TableRowID)OVER()) as newTableRowId
                FROM [PBXCommon].[dbo].[DataHistory] d WITH(NOLOCK)
                " + foreignFilter + @"                                   
                WHERE 
                (
                    d.ColumnName <> 'Password' 
                    AND d.TableName = @TableName" + colStatement + Filter + ") OR (d.ColumnName <> 'Password' AND d.TableName = @TableName" + colStatement + FilterTableRowID + ") ORDER BY d.Lastedit DESC) AS viewHistory " + FilterNULLS;

            //add identifier here
            parametersValues["@TableName"] = _tableName;
            // @Identifier and @WLOperatorID are always supplied even though the base text does not
            // reference them, so the appended filter texts can use them.
            if (TableRowID != 0)
            {
                parametersValues["@TableRowID"] = TableRowID;
            }
            parametersValues["@Identifier"] = IdentifierValue;
            parametersValues["@WLOperatorID"] = Helper.loginResult.System.WLOperatorId;
            sql += " ORDER BY viewHistory.LastEdit DESC ";
            return sql;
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
            this.radGridView1 = new RadGridView();
            this.panel1 = new Panel();
            this.chkColumnName = new RadCheckBox();
            this.cmbColumnName = new RadDropDownList();
            ((System.ComponentModel.ISupportInitialize)(this.radGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridView1.MasterTemplate)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkColumnName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbColumnName)).BeginInit();
            this.SuspendLayout();
            // 
            // radGridView1
            // 
            this.radGridView1.Dock = DockStyle.Fill;
            this.radGridView1.Location = new System.Drawing.Point(0, 33);
            this.radGridView1.MasterTemplate.AllowAddNewRow = false;
            this.radGridView1.Name = "radGridView1";
            this.radGridView1.ShowGroupPanel = false;
            this.radGridView1.Size = new System.Drawing.Size(577, 456);
            this.radGridView1.TabIndex = 4;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkColumnName);
            this.panel1.Controls.Add(this.cmbColumnName);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(577, 33);
            this.panel1.TabIndex = 5;
            // 
            // chkColumnName
            // 
            this.chkColumnName.CheckState = CheckState.Checked;
            this.chkColumnName.Location = new System.Drawing.Point(27, 8);
            this.chkColumnName.Name = "chkColumnName";
            this.chkColumnName.Size = new System.Drawing.Size(90, 18);
            this.chkColumnName.TabIndex = 3;
            this.chkColumnName.Text = "Column name";
            this.chkColumnName.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            this.chkColumnName.ToggleStateChanged += new StateChangedEventHandler(this.chkColumnName_ToggleStateChanged);
            // 
            // cmbColumnName
            // 
            this.cmbColumnName.Location = new System.Drawing.Point(125, 7);
            this.cmbColumnName.Name = "cmbColumnName";
            this.cmbColumnName.Size = new System.Drawing.Size(232, 20);
            this.cmbColumnName.TabIndex = 1;
            this.cmbColumnName.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.cmbColumnName_SelectedIndexChanged);
            // 
            // ViewHistory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.radGridView1);
            this.Controls.Add(this.panel1);
            this.Name = "ViewHistory";
            this.Size = new System.Drawing.Size(577, 489);
            this.Load += new EventHandler(this.ViewHistory_Load);
            ((System.ComponentModel.ISupportInitialize)(this.radGridView1.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkColumnName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbColumnName)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
