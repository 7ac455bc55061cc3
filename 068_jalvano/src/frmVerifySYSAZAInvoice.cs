/*
 * Imports semicolon-separated carrier invoice lines into the SYSAZAInvoiceVerification table and
 * shows them in a grid where only isVerified can be edited. The import command takes either one
 * file, whose numbers are used as read, or an invoice file plus a mapping file. For the pair,
 * readEMNumbers fills emNumbers before ConvertFileContentToDataSet translates each line's number
 * through it. parseAndSaveData empties the table and saves the parsed rows. LoadData rebinds the
 * grid from the VerifySYSAZAInvoiceData procedure, and verifyData then ticks the rows that the
 * VerifySYSAZAInvoice procedure returns. The field dt is the grid's source throughout and is what
 * OnSave and the import write back.
 */
using jalvoTra;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using WebOrderModel;

namespace jalvano
{
    /// <summary>
    /// Grid form that imports carrier invoice lines into the SYSAZAInvoiceVerification table and flags
    /// the rows that the verification procedure matches.
    /// </summary>
    public class frmVerifySYSAZAInvoice : mdiChild
    {
        /// <summary>
        /// The grid's fore color as captured in LoadData, restored by radGridView1_RowFormatting on
        /// rows that have a company name.
        /// </summary>
        private Color col;
        private RadGridView radGridView1;
        /// <summary>
        /// Passed as the argument to the VerifySYSAZAInvoice procedure each time the grid is reloaded.
        /// </summary>
        private decimal margin = 5;
        /// <summary>
        /// Table bound to the grid; replaced by LoadData and by parseAndSaveData, and saved by
        /// OnSave and the import.
        /// </summary>
        DataTable dt = null;
        /// <summary>
        /// Name given to each loaded table and the one getPartPriceFromID looks up in a DataSet.
        /// </summary>
        private string tableName = "SYSAZAInvoiceVerification";
        /// <summary>
        /// Two-way number map filled by readEMNumbers; it translates field 41 of invoice lines when
        /// a mapping file was imported.
        /// </summary>
        Dictionary<string, string> emNumbers = new Dictionary<string, string>();
        private System.ComponentModel.IContainer components = null;

        public frmVerifySYSAZAInvoice()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Data is bound before the grid options are set, so the row and sizing settings apply to
        /// the loaded columns.
        /// </summary>
        private void frmVerifySYSAZAInvoice_Load(object sender, EventArgs e)
        {
            LoadData();
            radGridView1.AllowAddNewRow = false;
            radGridView1.AllowDeleteRow = false;
            radGridView1.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
        }

        /// <summary>
        /// Rebinds the grid from the VerifySYSAZAInvoiceData procedure, run for the logged-in
        /// operator's id, then reapplies column settings and verification marks; the old table's
        /// rows are cleared before the new table replaces it.
        /// </summary>
        private void LoadData()
        {
            if (dt != null)
                dt.Clear();

            string sql = "EXEC [VerifySYSAZAInvoiceData] " + Helper.loginResult.System.WLOperatorId.ToString();
            dt = MDIMain.GetDataTable(sql);
            dt.TableName = tableName;
            radGridView1.DataSource = dt;

            // Each column is hidden only if the procedure returned it, so a missing column is
            // skipped.
            if (radGridView1.Columns["Id"] != null) radGridView1.Columns["Id"].IsVisible = false;
            if (radGridView1.Columns["Company"] != null) radGridView1.Columns["Company"].IsVisible = false;
            if (radGridView1.Columns["AccountID"] != null) radGridView1.Columns["AccountID"].IsVisible = false;
            if (radGridView1.Columns["OrderNo"] != null) radGridView1.Columns["OrderNo"].IsVisible = false;
            if (radGridView1.Columns["ProductNo"] != null) radGridView1.Columns["ProductNo"].IsVisible = false;
            if (radGridView1.Columns["TelNo"] != null) radGridView1.Columns["TelNo"].IsVisible = false;
            if (radGridView1.Columns["Quantity"] != null) radGridView1.Columns["Quantity"].IsVisible = false;
            if (radGridView1.Columns["SequenceID"] != null) radGridView1.Columns["SequenceID"].IsVisible = false;
            // Every column except isVerified (compared case-insensitively) becomes read-only,
            // which leaves the verification tick as the only edit OnSave can carry.
            foreach (GridViewDataColumn col in radGridView1.Columns)
            {
                if (col.Name.ToLower() != "isverified")
                    col.ReadOnly = true;
            }

            // Dates display as two-digit day, two-digit month and four-digit year, separated by
            // hyphens.
            radGridView1.Columns["PeriodStart"].FormatString = "{0:dd-MM-yyyy}";
            radGridView1.Columns["PeriodEnd"].FormatString = "{0:dd-MM-yyyy}";
            col = radGridView1.ForeColor;
            // Runs last because it marks rows in the dt that was just bound.
            verifyData();
        }

        private void loadExcelData(string excelFileName, bool isFiberVerification)
        {
            parseAndSaveData(excelFileName, isFiberVerification);
            LoadData();
        }

        /// <summary>
        /// Opens the workbook through the ACE OLE DB provider with the given provider and Excel
        /// versions, HDR following hasHeaders, and fills the returned DataSet with one table per
        /// schema entry whose name ends in "$", each table named after its sheet.
        /// </summary>
        private DataSet ConvertExcelToDataSet2(string fileName, string oleDbVersion, string excelVersion, string sheetName, bool hasHeaders)
        {

            string yn = hasHeaders ? "YES" : "NO";
            string conn = "Provider=Microsoft.ACE.OLEDB." + oleDbVersion + ";" + "Data Source=\"" + fileName + "\";" + "Extended Properties=\"Excel " + excelVersion + ";" + "HDR=" + yn + "\"";

            var cnn = new System.Data.OleDb.OleDbConnection(conn);
            cnn.Open();
            DataSet ds = new DataSet();
            DataTable dt = cnn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, null);

            foreach (System.Data.DataRow row in dt.Rows)
            {
                if (row["TABLE_NAME"].ToString().EndsWith("$"))
                {
                    string query = "SELECT * FROM [" + row["TABLE_NAME"].ToString() + "]";
                    var cmd = new System.Data.OleDb.OleDbCommand(query, cnn);
                    var da = new System.Data.OleDb.OleDbDataAdapter(cmd);
                    da.Fill(ds, row["TABLE_NAME"].ToString());
                }
            }

            cnn.Close();

            return ds;
        }

        /// <summary>
        /// Like ConvertExcelToDataSet2, but adds IMEX=1 so mixed-type columns are read as text. It
        /// also accepts names ending in "$'", the form sheet names take when quoted. Only the first
        /// filled table is returned, and indexing Tables[0] throws when no sheet name matched.
        /// </summary>
        private DataTable ConvertExcelToDataSet(string fileName, string oleDbVersion, string excelVersion, string sheetName, bool hasHeaders)
        {

            string yn = hasHeaders ? "YES" : "NO";
            string conn = "Provider=Microsoft.ACE.OLEDB." + oleDbVersion + ";" + "Data Source=\"" + fileName + "\";" + "Extended Properties=\"Excel " + excelVersion + ";IMEX=1;" + "HDR=" + yn + "\"";

            var cnn = new System.Data.OleDb.OleDbConnection(conn);
            cnn.Open();
            DataSet ds = new DataSet();
            DataTable dt = cnn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, null);

            foreach (System.Data.DataRow row in dt.Rows)
            {
                if (row["TABLE_NAME"].ToString().EndsWith("$") || row["TABLE_NAME"].ToString().EndsWith("$'"))
                {
                    string query = "SELECT * FROM [" + row["TABLE_NAME"].ToString() + "]";
                    System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(query, cnn);
                    System.Data.OleDb.OleDbDataAdapter da = new System.Data.OleDb.OleDbDataAdapter(cmd);
                    da.Fill(ds, row["TABLE_NAME"].ToString());
                }
            }

            cnn.Close();

            return ds.Tables[0];
        }

        /// <summary>
        /// Parses the invoice export into a table with the twelve staging column names that
        /// parseAndSaveData maps. Only lines whose first field is exactly "LINIE" become rows, and
        /// such a line with fewer than 42 fields throws. account_id, b_telno, b_order_no, qty and
        /// b_sequence_id are never filled here and stay DBNull.
        /// </summary>
        private DataTable ConvertFileContentToDataSet(string fileName, bool isFiberVerification)
        {
            DataTable dt = new DataTable();

            DataColumn column;

            column = new DataColumn("account_id");
            dt.Columns.Add(column);
            column = new DataColumn("b_product_no");
            dt.Columns.Add(column);
            column = new DataColumn("b_telno");
            dt.Columns.Add(column);
            column = new DataColumn("a_no");
            dt.Columns.Add(column);
            column = new DataColumn("b_order_no");
            dt.Columns.Add(column);
            column = new DataColumn("beskrivelse");
            dt.Columns.Add(column);
            column = new DataColumn("b_amt");
            dt.Columns.Add(column);
            column = new DataColumn("b_period_start");
            dt.Columns.Add(column);
            column = new DataColumn("b_period_end");
            dt.Columns.Add(column);
            column = new DataColumn("qty");
            dt.Columns.Add(column);
            column = new DataColumn("b_sequence_id");
            dt.Columns.Add(column);
            column = new DataColumn("product_desc");
            dt.Columns.Add(column);

            // Encoding.Default is the system's ANSI code page on .NET Framework, so the file is
            // decoded with that code page rather than as UTF-8.
            var lines = File.ReadAllLines(fileName, Encoding.Default);
            var fileCont = new List<string>(lines);
            DataRow newDataRow = null;
            foreach (var line in lines)
            {
                var values = line.Split(';');
                if (values[0] == "LINIE")
                {
                    newDataRow = dt.NewRow();
                    // Lines with a blank number in field 41 are dropped; the fresh row is never
                    // added.
                    if (string.IsNullOrWhiteSpace(values[41])) continue;
                    if (isFiberVerification)
                    {
                        newDataRow["a_no"] = values[41];
                    }
                    else
                    {
                        // Without a mapping entry the number is kept but prefixed "FEJL: ", which
                        // keeps the line visible instead of dropping it.
                        if (emNumbers.TryGetValue(values[41], out string value))
                        {
                            newDataRow["a_no"] = value;
                        }
                        else
                        {
                            newDataRow["a_no"] = "FEJL: " + values[41];
                        }
                    }
                    // The product number gets the fixed "C001" prefix, so "123" is stored as
                    // "C001123".
                    if (!string.IsNullOrWhiteSpace(values[2])) newDataRow["b_product_no"] = "C001" + values[2];
                    if (!string.IsNullOrWhiteSpace(values[15])) newDataRow["beskrivelse"] = values[15].ToString();
                    // The dot is swapped for a comma before Convert.ToDecimal, which parses with
                    // the current culture: "12.50" becomes "12,50", which reads as 12.5 where the
                    // comma is the decimal separator.
                    if (!string.IsNullOrWhiteSpace(values[34])) newDataRow["b_amt"] = Convert.ToDecimal(values[34].Replace(".", ","));
                    // Period dates are given as yyyyMMdd and parsed culture-invariantly; any other
                    // form throws FormatException.
                    if (!string.IsNullOrWhiteSpace(values[22])) newDataRow["b_period_start"] = DateTime.ParseExact(values[22], "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None);
                    if (!string.IsNullOrWhiteSpace(values[25])) newDataRow["b_period_end"] = DateTime.ParseExact(values[25], "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None);
                    if (!string.IsNullOrWhiteSpace(values[16])) newDataRow["product_desc"] = values[16];

                    dt.Rows.Add(newDataRow);
                }
            }
            return dt;
        }

        /// <summary>
        /// Rebuilds emNumbers from a semicolon-separated mapping file whose first two fields are a
        /// pair of numbers, skipping a header line whose first field is "sik_nr" in any case. Each
        /// pair is stored in both directions and the first entry for a key wins: "111;222" adds
        /// 111→222 and 222→111, and a later "111;333" adds only 333→111. A line with fewer than two
        /// fields throws.
        /// </summary>
        private void readEMNumbers(string fileNameMerge)
        {
            var lines = File.ReadAllLines(fileNameMerge, Encoding.Default);
            emNumbers.Clear();
            var mergeCont = new List<string>(lines);
            foreach (var line in lines)
            {
                var values = line.Split(';');
                if (values[0].ToString().ToLower() != "sik_nr")
                {
                    if (!emNumbers.ContainsKey(values[0].ToString()))
                        emNumbers.Add(values[0].ToString(), values[1].ToString());
                    if (!emNumbers.ContainsKey(values[1].ToString()))
                        emNumbers.Add(values[1].ToString(), values[0].ToString());
                }
            }
        }

        /// <summary>
        /// Runs VerifySYSAZAInvoice with the margin, e.g. "EXEC [VerifySYSAZAInvoice] 5", and
        /// compares every grid row with every result row. A grid row is marked verified when its
        /// ANo matches and its Id equals the result's ID or its CarrierID. Marks are only ever set
        /// to true, and they stay in dt as row edits.
        /// </summary>
        private void verifyData()
        {
            string sql;
            sql = "EXEC [VerifySYSAZAInvoice] " + margin.ToString();
            DataTable dt2 = MDIMain.GetDataTable(sql);
            dt2.TableName = tableName;

            foreach (DataRow dRow in dt.Rows)
            {
                foreach (DataRow dRowT in dt2.Rows)
                {
                    // DataRow column lookup ignores case when names are unique, so "ANO" and "ID"
                    // find the ANo and Id columns of the result.
                    if (dRow["ANo"].ToString() == dRowT["ANO"].ToString())
                    {
                        if (dRow["Id"].ToString() == dRowT["ID"].ToString())
                        {
                            dRow["isVerified"] = true;
                        }
                        if (dRow["Id"].ToString() == dRowT["CarrierID"].ToString())
                        {
                            dRow["isVerified"] = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Linear search of the table named tableName in ds; returns the first matching row's
        /// PartPrice as text, or an empty string when no Id matches.
        /// </summary>
        private string getPartPriceFromID(DataSet ds, string id)
        {
            foreach (DataRow row in ds.Tables[tableName].Rows)
            {
                if (row["Id"].ToString() == id) return row["PartPrice"].ToString();
            }
            return "";
        }

        private void parseAndSaveData(string excelFileName, bool isFiberVerification)
        {

            // The file is parsed before the table is truncated, so a parse failure leaves it intact.
            DataTable dt2 = ConvertFileContentToDataSet(excelFileName, isFiberVerification);

            if (dt != null)
                dt.Clear();

            string sql;
            sql = "TRUNCATE TABLE SYSAZAInvoiceVerification";
            MDIMain.ExecuteScalar(sql);

            // TOP 0 returns no rows, only the destination schema, so the new rows carry exactly
            // the columns that are written back.
            sql = "SELECT TOP 0 [Company], [AccountID], [ProductNo], [TelNo], [ANo], [OrderNo], [Description], [Amt], [PeriodStart], [PeriodEnd], [Quantity], [SequenceID], [ProductDescription], [isVerified] FROM SYSAZAInvoiceVerification";
            dt = MDIMain.GetDataTable(sql);
            dt.TableName = tableName;

            foreach (DataRow dRow in dt2.Rows)
            {
                DataRow newRow = dt.NewRow();
                // Every imported row is stamped with the active company, which the parsed file
                // does not carry.
                newRow["Company"] = this.ActiveCompany;
                foreach (var item in dRow.Table.Columns)
                {
                    // Maps each staging column to its table column by lower-cased name; columns
                    // without a case are ignored.
                    switch (((DataColumn)item).ColumnName.ToLower())
                    {
                        case "account_id":
                            newRow["AccountID"] = dRow[(DataColumn)item];
                            break;
                        case "b_product_no":
                            newRow["ProductNo"] = dRow[(DataColumn)item];
                            break;
                        case "b_telno":
                            newRow["TelNo"] = dRow[(DataColumn)item];
                            break;
                        case "a_no":
                            newRow["ANo"] = dRow[(DataColumn)item];
                            break;
                        case "b_order_no":
                            newRow["OrderNo"] = dRow[(DataColumn)item];
                            break;
                        case "beskrivelse":
                            newRow["Description"] = dRow[(DataColumn)item];
                            break;
                        case "b_amt":
                            newRow["Amt"] = dRow[(DataColumn)item];
                            break;
                        case "b_period_start":
                            newRow["PeriodStart"] = dRow[(DataColumn)item];
                            break;
                        case "b_period_end":
                            newRow["PeriodEnd"] = dRow[(DataColumn)item];
                            break;
                        case "qty":
                            newRow["Quantity"] = dRow[(DataColumn)item];
                            break;
                        case "b_sequence_id":
                            newRow["SequenceID"] = dRow[(DataColumn)item];
                            break;
                        case "product_desc":
                            newRow["ProductDescription"] = dRow[(DataColumn)item];
                            break;
                    }
                    newRow["isVerified"] = false;
                }
                dt.Rows.Add(newRow);
            }

            // Saves the new rows; OnCommand saves dt again and reloads afterwards.
            MDIMain.SaveDataTable(dt);
        }

        public override void OnRefresh(ipoRefreshReason reason)
        {
            LoadData();
        }

        public override bool OnSave()
        {
            try
            {
                // EndEdit commits a cell still being edited, so a checkbox just toggled is part of
                // the save.
                radGridView1.EndEdit();
                MDIMain.SaveDataTable(dt);
                LoadData();
                return true;
            }
            catch (Exception ex)
            {
                Helper.ShowException(ex);
                return false;
            }
        }

        /// <summary>
        /// Handles only "importfromexcel", matched after lower-casing and trimming; any other
        /// command returns true untouched. Selecting two files treats them as mapping file plus
        /// invoice, one file imports its numbers as read, and any other count returns false. Any
        /// exception during the import is shown and returns false.
        /// </summary>
        public override bool OnCommand(MyjalvoTraRibbon command)
        {
            string cmd = command.Command.ToLower().Trim();

            switch (cmd)
            {
                case "importfromexcel":
                    try
                    {
                        OpenFileDialog dlg = new OpenFileDialog();

                        dlg.Title = "Please select both files";
                        dlg.DefaultExt = "csv";
                        dlg.Filter = "Excel files (*.csv)|*.csv;|All files (*.*)|*.*";
                        dlg.Multiselect = true;
                        dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                        if (dlg.ShowDialog() == DialogResult.OK)
                        {
                            // Two files mean invoice plus mapping file, told apart by the
                            // "SYSAZA-faktura_" part of the name; Single throws unless exactly one
                            // file has it.
                            if (dlg.FileNames.Length == 2)
                            {
                                List<string> fileLists = new List<string>(dlg.FileNames);
                                string readMerge = fileLists.Single(x => !x.Contains("SYSAZA-faktura_"));
                                string readExcel = fileLists.Single(x => x.Contains("SYSAZA-faktura_"));
                                // The mapping must be read before the invoice is parsed, because
                                // ConvertFileContentToDataSet looks numbers up in emNumbers.
                                readEMNumbers(readMerge);
                                loadExcelData(readExcel, false);
                            }
                            else if (dlg.FileNames.Length == 1)
                            {
                                loadExcelData(dlg.FileName, true);
                            }
                            else return false;

                            MDIMain.SaveDataTable(dt);
                            LoadData();
                        }
                    }
                    catch (Exception exx)
                    {
                        Helper.ShowException(exx);
                        return false;
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Rows with a blank CompanyName are drawn red; all other rows get the saved color back,
        /// since Telerik reuses row elements while scrolling and a red color would otherwise stay
        /// on other rows.
        /// </summary>
        private void radGridView1_RowFormatting(object sender, RowFormattingEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(e.RowElement.RowInfo.Cells["CompanyName"].Value.ToString()))
                e.RowElement.ForeColor = Color.Red;
            else
                e.RowElement.ForeColor = col;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the grid fills the form, and the RowFormatting and Load handlers are
        /// attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.radGridView1 = new Telerik.WinControls.UI.RadGridView();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridView1.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radGridView1
            // 
            this.radGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radGridView1.Location = new System.Drawing.Point(0, 0);
            this.radGridView1.Name = "radGridView1";
            this.radGridView1.Size = new System.Drawing.Size(763, 352);
            this.radGridView1.TabIndex = 14;
            this.radGridView1.Text = "radGridView1";
            this.radGridView1.RowFormatting += new Telerik.WinControls.UI.RowFormattingEventHandler(this.radGridView1_RowFormatting);
            // 
            // frmVerifySYSAZAInvoice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(763, 352);
            this.Controls.Add(this.radGridView1);
            this.Name = "frmVerifySYSAZAInvoice";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "frmVerifySYSAZAInvoice";
            this.ThemeName = "ControlDefault";
            this.Load += new System.EventHandler(this.frmVerifySYSAZAInvoice_Load);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.radGridView1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridView1.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
