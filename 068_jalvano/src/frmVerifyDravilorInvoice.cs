/*
 * Imports a vendor invoice spreadsheet into the DravilorInvoiceVerification staging table, lists
 * its unverified lines in a grid and saves which lines are verified. An import truncates the
 * staging table, maps the spreadsheet columns onto an empty rowset and saves it. loadData then
 * re-queries unverified lines with a non-zero amount, together with their company, subscription
 * and an error hint. After every load, verifyData compares each line's amount against the
 * product's monthly cost prorated over the line's period and ticks matching lines in memory. The
 * shared DataSet ds is replaced on each load, and OnSave writes it back.
 */
using System.Data;
using Telerik.WinControls.UI;
using WebOrderModel;


namespace jalvano
{
	public class frmVerifyDravilorInvoice : jalvoTra.mdiChild
	{
		/// <summary>
		/// Grid foreground color captured in loadData; RowFormatting restores it on rows that have
		/// a company.
		/// </summary>
		System.Drawing.Color col;
		private Telerik.WinControls.UI.RadGridView radGridView1;
		/// <summary>
		/// Holds whichever rowset was loaded last: the review view from loadData or the empty
		/// insert rowset from parseAndSaveData.
		/// </summary>
		System.Data.DataSet ds = null;
		string tableName = "DravilorInvoiceVerification";
		string oleDbVersion = "12.0";
		string excelVersion = "12.0";
		decimal margin = 5;

		public frmVerifyDravilorInvoice()
		{
			InitializeComponent();
			
		}

		private void frmVerifyDravilorInvoice_Load(object sender, System.EventArgs e)
		{
			loadData();
			radGridView1.AllowAddNewRow = false;
            radGridView1.AllowDeleteRow = false;
			this.radGridView1.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
        }


		private void loadData()
		{
			if (ds != null)
				ds.Clear();

			// Shows lines for the current operator's companies and lines with no company at all. A
			// subscription matches only when its LineID equals ANo and its product is the mapped
			// one. OUTER APPLY takes one company from any subscription on that line. ErrorHint
			// reports the first failing step (company, then mapping, then subscription) and is
			// NULL when all three match.
			string SQLStr = @"
       	SELECT co.Name + ' (' + cast(co.ID as varchar) +')' as  CompanyName 
			 , f.InvoiceText
			 , f.Closed
             , f.ID as DravilorID
			 , fv.[Id]
			 , fv.[Company]
			 , fv.[AccountID]
			 , fv.[ProductNo]
			 , fv.[TelNo]
			 , fv.[ANo]
			 , fv.[OrderNo]
			 , fv.[Description]
			 , fv.[Amt]
			 , fv.[PeriodStart]
			 , fv.[PeriodEnd]
			 , fv.[Quantity]
			 , fv.[SequenceID]
			 , fv.[ProductDescription]
			 , fv.[isVerified]
			 , CASE WHEN co.Name IS NULL THEN 'Bliver ikke faktureret til nogen kunde'
					WHEN pm.ID IS NULL THEN 'Ingen produkt mappet til ' + fv.ProductDescription
					WHEN f.ID IS NULL THEN 'Kan ikke matche på produktet'
			   END as ErrorHint 
		  FROM DravilorInvoiceVerification as fv with (nolock) 
	 LEFT JOIN ProductMappings (NOLOCK) as pm on fv.ProductDescription = pm.VendorProductID and pm.VendorName = 'Dravilor' 
	 LEFT JOIN Dravilor (NOLOCK) as f on f.LineID = fv.ANo and f.ProductID = pm.ProductID
   OUTER APPLY (SELECT Top 1 C.ID, Name, c.WLOperatorID From Companies (NOLOCK) as C JOIN Dravilor (NOLOCK) as f on f.Company = C.ID WHERE f.LineID = fv.ANo) as co
		 WHERE isVerified = 0 and Amt <> 0 and (co.WLOperatorID = @wlo or co.WLOperatorID is null)
	  ORDER BY companyname";

			ds = jalvoTra.MDIMain.GetDataset(new string[] { tableName }, new string[] { SQLStr }, new object[] { "@wlo", jalvoTra.Helper.WLOperatorID });
			this.radGridView1.DataSource = ds;
			this.radGridView1.DataMember = ds.Tables[tableName].TableName;
			// Each hide is guarded, so a column missing from the result is skipped rather than
			// throwing.
			if (this.radGridView1.Columns["Id"] != null)
				this.radGridView1.Columns["Id"].IsVisible = false;
			if (this.radGridView1.Columns["Company"] != null)
				this.radGridView1.Columns["Company"].IsVisible = false;
			if (this.radGridView1.Columns["AccountID"] != null)
				this.radGridView1.Columns["AccountID"].IsVisible = false;
			if (this.radGridView1.Columns["ProductNo"] != null)
				this.radGridView1.Columns["ProductNo"].IsVisible = false;
			if (this.radGridView1.Columns["TelNo"] != null)
				this.radGridView1.Columns["TelNo"].IsVisible = false;
			if (this.radGridView1.Columns["OrderNo"] != null)
				this.radGridView1.Columns["OrderNo"].IsVisible = false;
			if (this.radGridView1.Columns["Quantity"] != null)
				this.radGridView1.Columns["Quantity"].IsVisible = false;
			if (this.radGridView1.Columns["SequenceID"] != null)
				this.radGridView1.Columns["SequenceID"].IsVisible = false;

			// Every column except isVerified is locked, so the checkbox is the only user edit that
			// can reach a save.
			foreach (GridViewDataColumn dc in this.radGridView1.Columns)
            {
				if (dc.Name.ToLower() != "isverified")
					dc.ReadOnly = true;
            }

			// These lookups are unguarded, so the query must keep returning PeriodStart and
			// PeriodEnd.
			this.radGridView1.Columns["PeriodStart"].FormatString = "{0:dd-MM-yyyy}";
			this.radGridView1.Columns["PeriodEnd"].FormatString = "{0:dd-MM-yyyy}";

			col = this.radGridView1.ForeColor;

			// Must run after ds is bound, because it sets flags on the bound rows; they show as
			// ticked but are stored only when saved.
			verifyData();
		}
		
		private void loadExcelData(string excelFileName)
		{
			parseAndSaveData(excelFileName);
			loadData();
			return;
		}
		
		/// <summary>
		/// Opens the file through the ACE OLE DB provider and fills one table per worksheet entry.
		/// It returns the first table filled. With HDR=YES, each sheet's first row supplies the
		/// column names.
		/// </summary>
		System.Data.DataTable ConvertExcelToDataSet(string fileName,
													string oleDbVersion,
													string excelVersion,
													string sheetName,
													bool hasHeaders)
		{
			string headersHDR = hasHeaders ? "YES" : "NO";
			string cnnString = "Provider=Microsoft.ACE.OLEDB." + oleDbVersion + ";Data Source=\"" + fileName + "\";Extended Properties=\"Excel " + excelVersion + ";HDR=" + headersHDR + "\"";
			System.Data.OleDb.OleDbConnection cnn = new System.Data.OleDb.OleDbConnection(cnnString);
			cnn.Open();
			System.Data.DataSet dataSet = new System.Data.DataSet();
			System.Data.DataTable schemaTable = cnn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, null);

			foreach (System.Data.DataRow row in schemaTable.Rows)
			{
				// Only schema entries whose name ends in a quote or a "$" are read, which with this
				// provider are the worksheet tables; named ranges and other entries are skipped.
				if (row["TABLE_NAME"].ToString().EndsWith("'") || row["TABLE_NAME"].ToString().EndsWith("$"))
				{
					string SQLStr = "SELECT * FROM [" + row["TABLE_NAME"].ToString() + "]";
					System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(SQLStr, cnn);
					System.Data.OleDb.OleDbDataAdapter da = new System.Data.OleDb.OleDbDataAdapter(cmd);
					da.Fill(dataSet, row["TABLE_NAME"].ToString());
				}
			}
			cnn.Close();
			return dataSet.Tables[0];
		}

		private string verifyQuery()
		{
			string SQLStr = @"
			 SELECT t.ID
				  , t.ANO
				  , p.Name
				  , t.ProductDescription
				  , MIN(t.PeriodStart) AS PeriodStart
				  , MAX(t.PeriodEnd) AS PeriodEnd
				  , ISNULL((SELECT t1.AMT 
							  FROM DravilorInvoiceVerification t1 
							  JOIN ProductMappings pm2 ON pm2.ID = pm1.CarrierProductID AND t1.ProductDescription = pm2.VendorProductID AND pm2.VendorName = 'DRAVILOR' 
							 WHERE t1.PeriodStart = t.PeriodStart AND t1.PeriodEnd = t.PeriodEnd AND t1.ProductDescription = t.ProductDescription AND t1.ano = t.ANo ), 0) 
					+ SUM(t.AMT) AS AMT
				  , (SELECT t1.ID 
					  FROM DravilorInvoiceVerification t1 
					  JOIN ProductMappings pm2 ON pm2.ID = pm1.CarrierProductID AND t1.ProductNo = pm2.VendorProductID AND pm2.VendorName = 'DRAVILOR' 
					 WHERE t1.PeriodStart = t.PeriodStart AND t1.PeriodEnd = t.PeriodEnd AND t1.ProductDescription = t.ProductDescription AND t1.ano = t.ANo ) AS CarrierID
				  , CAST(p.MonthlyCost * (DATEDIFF(d, PeriodStart, PeriodEnd) + 1) / DAY(EOMONTH(PeriodEnd)) AS decimal(10,2)) AS PartPrice 
			   FROM DravilorinvoiceVerification t 
		  LEFT JOIN ProductMappings pm1 ON pm1.VendorProductID = t.ProductDescription AND pm1.VendorName = 'DRAVILOR' 
		  LEFT JOIN Products p ON p.ID = pm1.ProductID 
		   GROUP BY t.ID, t.ANO, t.ProductDescription, p.Name, t.PeriodStart, t.PeriodEnd, p.CostPrice, p.Price, p.MonthlyCost, pm1.CarrierProductID 
			 HAVING p.Name IS NOT NULL 
				AND ABS(ISNULL((SELECT t1.AMT 
									  FROM DravilorInvoiceVerification t1 
									  JOIN ProductMappings pm2 ON pm2.ID = pm1.CarrierProductID AND t1.ProductDescription = pm2.VendorProductID AND pm2.VendorName = 'DRAVILOR' 
									 WHERE t1.PeriodStart = t.PeriodStart AND t1.PeriodEnd = t.PeriodEnd AND t1.ProductDescription = t.ProductDescription AND t1.ano = t.ANo ), 0) + SUM(t.AMT) - 
										CAST(p.MonthlyCost * (DATEDIFF(d, PeriodStart, PeriodEnd) + 1) / DAY(EOMONTH(PeriodEnd)) AS decimal(10,2))) < @Margin";


			return SQLStr;
		}

		/// <summary>
		/// Marks rows in the loaded grid data as verified in memory only; nothing is written until
		/// the user saves. A row counts if it matches a candidate either by its own ID or as the
		/// carrier line of a candidate, and its Dravilor subscription has no Closed date or one in
		/// the future.
		/// </summary>
		private void verifyData()
		{
			var ds1 = jalvoTra.MDIMain.GetDataset(new string[] { "DravilorInvoiceVerification" }, new string[] { verifyQuery() }, new object[] { "@Margin", margin });

			// Nested scan: every loaded row is compared against every candidate that has the same
			// ANo.
			foreach(System.Data.DataRow loadRow in ds.Tables[tableName].Rows )
            {
				// Lines with no Dravilor subscription match can never verify.
				if (string.IsNullOrWhiteSpace(loadRow["DravilorID"].ToString()))
				{
					loadRow["isVerified"] = false;
					continue;
				}

				foreach (System.Data.DataRow drw in ds1.Tables[0].Rows )
                {
					if (loadRow["ANo"].ToString() == drw["ANO"].ToString() )
                    {
						//Henter product mapping eller carrier mapping
						if ((loadRow["Id"].ToString() == drw["ID"].ToString()) && !string.IsNullOrEmpty(loadRow.Field<string>("CompanyName")))
                        {
							// Subscriptions with no Closed date, or one still in the future, count
							// as open.
							if (string.IsNullOrWhiteSpace(loadRow["Closed"].ToString()) || jalvoTra.Helper.GetDate(loadRow, "Closed") > System.DateTime.Now)
                            {
								loadRow["isVerified"] = true;
                            }
						}
						// A row also verifies when it is the carrier line of a candidate; unlike
						// the match above, this one does not require a company name.
						if (loadRow["Id"].ToString() == drw["CarrierID"].ToString() )
                        {
							if (string.IsNullOrWhiteSpace(loadRow["Closed"].ToString()) || jalvoTra.Helper.GetDate(loadRow, "Closed") > System.DateTime.Now)
							{
								loadRow["isVerified"] = true;
							}
						}
					}
				}
            }
		}

		/// <summary>
		/// The staging table is truncated before the spreadsheet is read, so a read that fails
		/// leaves it empty.
		/// </summary>
		private void parseAndSaveData(string excelFileName)
		{
			if (ds != null)
				ds.Clear();
			jalvoTra.MDIMain.ExecuteScalar("TRUNCATE TABLE DravilorInvoiceVerification");

			var dt = ConvertExcelToDataSet(excelFileName, oleDbVersion, excelVersion, "LN00025", true);
			// TOP 0 returns no rows but gives the table the schema of the insert columns, ready
			// for NewRow.
			ds = jalvoTra.MDIMain.GetDataset(new string[] { tableName }, new string[] { "SELECT TOP 0 [Company], [AccountID], [ProductNo], [TelNo], [ANo], [OrderNo], [Description], [Amt], [PeriodStart], [PeriodEnd], [Quantity], [SequenceID], [ProductDescription], [isVerified] FROM DravilorInvoiceVerification" });

			foreach(System.Data.DataRow dr in dt.Rows )
            {
				//Skipper de tomme rækker i excel arket
				if (string.IsNullOrWhiteSpace(dr[0].ToString()))
					continue;
				//Skipper overskriften
				if (dr[0].ToString().ToLower() == "fakturanummer")
					continue;

				System.Data.DataRow row = ds.Tables[tableName].NewRow();
				//Setter nye data på raden
				foreach (System.Data.DataColumn dc in dr.Table.Columns)
				{
					// Headers are matched case-insensitively; unlisted columns are ignored.
					// Description, Quantity and SequenceID are never set here, so they stay null.
					switch (dc.ColumnName.ToLower())
					{
						case "kostkode 1":
							row["Company"] = dr[dc];
							break;
						case "fakturanummer":
							row["AccountID"] = dr[dc];
							break;
						case "b_product_no":
							row["ProductNo"] = dr[dc];
							break;
						case "b_telno":
							row["TelNo"] = dr[dc];
							break;
						case "kundenummer":
							row["ANo"] = dr[dc];
							break;
						case "b_order_no":
							row["OrderNo"] = dr[dc];
							break;
						case "beløb ex# moms":
							row["Amt"] = dr[dc];
							break;
						case "periodestart":
							row["PeriodStart"] = dr[dc];
							break;
						case "periodeslut":
							row["PeriodEnd"] = dr[dc];
							break;
						case "tekst":
							row["ProductDescription"] = dr[dc];
							break;
					}
					row["isVerified"] = false;

				}

				ds.Tables[tableName].Rows.Add(row);
			}
			// Inserts every mapped row into the staging table.
			jalvoTra.MDIMain.SaveDataSet(-1, ds);
			return;
		}
		/// <summary>
		/// Reloads from the database, discarding unsaved checkbox edits and recomputing the
		/// automatic flags.
		/// </summary>
		public override void OnRefresh(jalvoTra.ipoRefreshReason reason)
		{
			loadData();
			return;
		}

		/// <summary>
		/// EndEdit first, so a checkbox still being edited is committed into ds before the save.
		/// The reload then drops the lines just verified, because loadData shows only isVerified =
		/// 0.
		/// </summary>
		public override bool OnSave()
		{
			try
			{
				radGridView1.EndEdit();
				jalvoTra.MDIMain.SaveDataSet(-1, ds);
				loadData();
				return true;
			}
			catch (System.Exception exp)
			{
				jalvoTra.Helper.ShowException(exp);
				return false;
			}
		}
		/// <summary>
		/// Only "importfromexcel" is handled; every other command returns true untouched. An import
		/// error is shown and returns false.
		/// </summary>
		public override bool OnCommand(MyjalvoTraRibbon command)
		{
			string cmd = command.Command.ToLower().Trim();
			
			if (cmd == "importfromexcel")
			{
				try
				{
					System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
					dlg.DefaultExt = "xls";
					dlg.Filter = "Excel files (*.xls, *.xlsx, *.xlsm)|*.xls;*.xlsx;*.xlsm|All files (*.*)|*.*";
					dlg.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
					dlg.Multiselect = false;
					if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						loadExcelData(dlg.FileName);
						// At this point ds holds the review view with flags set by verifyData, so
						// this save stores the automatic verifications. The reload then leaves
						// only the lines that did not verify.
						jalvoTra.MDIMain.SaveDataSet(-1, ds);
						loadData();
					}
				}
				catch (System.Exception ex)
				{
					jalvoTra.Helper.ShowException(ex);
					return false;
				}
			}

			return true;
		}

		
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		private System.ComponentModel.IContainer components = null;
		#endregion

		/// <summary>
		/// A NULL CompanyName comes through as DBNull, whose string is empty, so rows for lines
		/// billed to no customer are painted red.
		/// </summary>
		private void radGridView1_RowFormatting(object sender, RowFormattingEventArgs e)
		{
			if (string.IsNullOrWhiteSpace(e.RowElement.RowInfo.Cells["CompanyName"].Value.ToString()))
				e.RowElement.ForeColor = System.Drawing.Color.Red;
			else
				e.RowElement.ForeColor = col;
		}

		#region Designer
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
            this.radGridView1.Size = new System.Drawing.Size(284, 261);
            this.radGridView1.TabIndex = 0;
            this.radGridView1.Text = "radGridView1";
            this.radGridView1.RowFormatting += new Telerik.WinControls.UI.RowFormattingEventHandler(this.radGridView1_RowFormatting);
            // 
            // frmVerifyDravilorInvoice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Controls.Add(this.radGridView1);
            this.Name = "frmVerifyDravilorInvoice";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "frmVerifyDravilorInvoice";
            this.Load += new System.EventHandler(this.frmVerifyDravilorInvoice_Load);
            this.Controls.SetChildIndex(this.radGridView1, 0);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridView1.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

	}
}
