using AlneDor.Common.UserControls;
using Serilog;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls.Export;
using Telerik.WinControls.UI;
using WebOrderModel;
using Telerik.Data;
using Telerik.Data.Expressions;
using WebOrderModel.WCFServiceClasses;
using jalvoTra.Properties;
using ZalmenixLOG.Logs;
using jalvoTra.EmployeeServiceReference;
using System.CodeDom.Compiler;
using DocumentHelper;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Linq.Expressions;
using Telerik.WinControls.UI.Export;
using WinHtmlEditor.Dialogs;
using System.Diagnostics;

namespace jalvoTra
{
    public partial class RadTableEdit : AlneDor.Common.UserControls.ipOfficeUserControl
    {
        public string filter;
        public string oldfilter;
        private bool waitingForResult =false;
		private bool IsRefreshRunning = false;
        public async Task RefreshData(ipoRefreshReason reason, params object[] parameters)
		{
			DataSet newds = null;
			if (program == null) return;
			System.DateTime Starttime = System.DateTime.Now;
			Log.Information(
				"Getting data for {programName} with {programId} at {startTime} with {methodName}",
				program.MenuName,
				program.ID,
				Starttime.ToString("dd/MM/yyyy HH:mm:ss:fff"),
				"RefreshData");

				try {
				MyTableEditData newdata = null;
				if (CanWeUseOldSQL(this.filter))
                {
                    //Vis en loading icon. den bliver først skjult når du kalder SetDataTable på et RadTableEdit objekt
                    RadProgram.ShowWaitIcon();
                    //Data er i øjeblikket i Oldsql dataset, den tager vi og bruger som request til at hente data asynkront 
                    string mainTableName = olddata.DataSource.TableName;
                    // The saved table names and SQL statements of the current data are sent back
                    // as the request, so this path only refreshes what is already loaded.
                    newds = MDIMain.GetDataset(Helper.GetDefaultTimeout(program), olddata.GetTableNames(), olddata.GetSQLs(), this.parameters);
                    if (newds == null)
                    {
                        // For any reason other than None or ByCompanyChange a null result ends the
                        // refresh quietly; only those two reasons reach the error dialog below.
                        if (reason != ipoRefreshReason.None && reason != ipoRefreshReason.ByCompanyChange)
                        {
                            return;
                        }
                    }
                    if (newds == null)
                    {
                        Helper.ShowException(new NullReferenceException("Refresh failed!", new Exception(new StackTrace(true).ToString())));
                        return;
                    }

                    //Vi skal også i dette datasæt have fikset timezone.
                    if (program.ID == 200)
                    {
                        // Portingdate is read as Romance Standard Time and stored as UTC with Kind
                        // set to Unspecified. AcceptChanges keeps the conversion from marking the
                        // row as edited, so it is never seen as a user change.
                        foreach (DataRow row in newds.Tables["Portings"].Rows)
                        {
							//Hvis porting er null eller tom spring over.
							if (String.IsNullOrWhiteSpace(row["Portingdate"].ToString())) continue;
							DateTime date = (DateTime)row["Portingdate"];
							DateTime dateUTC = TimeZoneInfo.ConvertTimeToUtc(date,TimeZoneInfo.FindSystemTimeZoneById("Romance Standard Time"));
                            dateUTC = DateTime.SpecifyKind(dateUTC, DateTimeKind.Unspecified);
                            row["Portingdate"] = dateUTC;
                            row.AcceptChanges();
                        }
                    }

                    // A failed SetDataset disposes the new set and stops, leaving the grid on the
                    // previous data.
                    if (olddata != null)//Newdata skal overskrive olddataset
                        if (olddata.SetDataset(newds) == false)
                        {
                            newds.Dispose();
                            newds = null;
                            return;
                        }
                    newdata = olddata;
                    //Notify subclasses for after getting data for at kunne foretage mere dato manipulation.
                    NotifyRibbonClassBeforeDatabind(newdata);
                }
				else
				{
					// The compressed package is unpacked with the combo dictionary, so the same
					// dictionary must back both sides of the exchange.
					byte[] data = MDIMain.GetTableEditData(this.RefreshForceAll, this.bFirstTime, Helper.GetDefaultTimeout(this.program), this.program, Helper.company.Id, this.filter, this.parameters);
					var dict = Helper.GetComboDictionary();
					var decomp = MyjalvoTraSystemWrapper.DecompressTableEditData(data, dict);
					NotifyRibbonClassBeforeDatabind(decomp);

					//Vi skal fikse timezone fejlen
					if (program == null) return;
					// Program 638 gets every EmailBody converted from HTML before the grid sees
					// it.
					if (program.ID == 638)
                    {
                        foreach (DataRow row in decomp.DataSource.Rows)
                        {
                            //Hver email skal igennem HtmlCoverter.
                            string emailBody = row["EmailBody"].ToString();
                            HtmlConverter html = new HtmlConverter();
                            string convertedEmail = html.Convert(emailBody);
                            row["EmailBody"] = convertedEmail;
                            emailBody = null;
                            html = null;
                            convertedEmail = null;
                        }
                    }
                    // Same Portingdate conversion as in the saved-query branch, applied here to
                    // the main table of the package.
                    if (program.ID == 200)
                    {
                        foreach (DataRow row in decomp.DataSource.Rows)
                        {
                            if (String.IsNullOrWhiteSpace(row["Portingdate"].ToString())) continue;
                            DateTime date = (DateTime)row["Portingdate"];
                            DateTime dateUTC = TimeZoneInfo.ConvertTimeToUtc(date, TimeZoneInfo.FindSystemTimeZoneById("Romance Standard Time"));
                            dateUTC = DateTime.SpecifyKind(dateUTC, DateTimeKind.Unspecified);
                            row["Portingdate"] = dateUTC;
                            row.AcceptChanges();
						}
					}
					// The clone gives program.TableEditdata its own rows, so sorting, filtering
					// and paging in the grid do not act on the same objects.
					program.TableEditdata = decomp.Clone();//Denne clone er vitalt. Diverse brugere af dettes data lægger data i seperate rows, som man slipper for når denne clone bruges. (uden kan man med vs debug se at copyData og RadGridView1.DataSource har en sort,filter,paging der har det samme memory reference. Og det giver ikke mening at det er en fejl)
					if (this.bFirstTime)
						this.bFirstTime = false;
					// With no visible difference the newest data is still stored as olddata, so
					// the next comparison uses what the server last sent, but the GUI is not
					// rebound.
					if (olddata != null && !program.PivotTable)//pivotTable får ikke tildelt newdata er kun for RadTableEdit
						if (!olddata.IsDifferent(decomp))
						{
							this.oldfilter = this.filter;
							olddata = decomp;//Denne ene linje eliminerer en stor mængde fejl. Giver den ikke mere data er grunden at, hvis den ikke ser noget nyt eller noget anderledes mellem deres nuvære og hvad de får hentet tænker de, der er ikke noget nyt, sikker på at den ikke behøver at refreshe GUI.
							return;
						}

					//Deseralization af en MyTableEditData pakker kun den første table, childtableedit bliver pakket udenom, og her bruges den enkle rekursiv metode til at sætte alle mine child table edits i en at de andre childs.
					newdata = decomp;
					// Only the first table comes back with a parent link; this walk sets MyParent
					// on each child down the chain.
					while (decomp != null)
					{
						if (decomp.ChildTableEditData != null)
						{
							decomp.ChildTableEditData.MyParent = decomp;
						}
						decomp = decomp.ChildTableEditData;
					}
					data = null;
					decomp = null;
				}
				if (program == null) return;
				if (newdata != null)
				{
					// copyData is taken before the UI thread binds newdata, so it does not follow
					// later grid edits.
					copyData = newdata.DataSource.Copy();
					if (!Helper.IsControlValid(this))
						return;
                    else
					{
						try
						{
							// Binding runs on the UI thread; the control is checked again inside
							// because it can be disposed before the delegate runs.
							BeginInvoke(new MethodInvoker(() => {
							if (RadProgram != null)
							{
								try
								{
									if (!Helper.IsControlValid(this))
										return;
									RadGridView1.BeginUpdate();
									SetDataTable(newdata);
									RadGridView1.EndUpdate();
									HandleHtmlColumns();
									HandleGridColumnLayout();
									olddata = newdata;
									oldfilter = this.filter;
									HasChanges = false;
									NeedRefresh = false;
								}
								finally
								{
									// IsExecuting is cleared even when binding throws, so the
									// program does not stay marked as busy.
									RadProgram.IsExecuting = false;
								}
							}
							}));
						}
						catch (ObjectDisposedException ex)
						{
							Log.Information(ex, ex.Message);
						}
					}
					
				}
				} catch (Exception ex)
                {
					var x = ex;
					string requestParams = "";
					if (parameters != null)
					{
						// parameters is read as all names first, then all values: with 4 entries,
						// names are [0] and [1], values [2] and [3]. With an odd count the last
						// entry is left out.
						for (int i = 0; i < parameters.Count() / 2; i++)
						{
							var paramName = parameters[i] != null ? parameters[i] : "";
							var paramValue = parameters[i + parameters.Count() / 2] != null ? parameters[i + parameters.Count() / 2] : "";
							requestParams += $"{paramName.ToString()} = {paramValue.ToString()}{Environment.NewLine}";
						}
						if (requestParams.Length > 0)
						{
							// Drops the line break after the last pair.
							requestParams = requestParams.Remove(requestParams.LastIndexOf(Environment.NewLine));
						}
					}
					var sqlCommands = "";
					if (olddata?.GetSQLs() != null)
					{
						sqlCommands = String.Join(Environment.NewLine, olddata.GetSQLs());
					}
					var olddataNull = (olddata?.DataSource?.TableName == null).ToString();
					var newdsNull = (newds?.Tables == null).ToString();
					// The doubled braces leave named Serilog properties in the template, while the
					// exception message is put in as literal text.
					Log.Error(x, $"{x.Message}{Environment.NewLine}olddataIsNull = {{olddataIsNull}}, newdsIsNull = {{newdsIsNull}}{Environment.NewLine}{{requestParameters}}{Environment.NewLine}{{sqls}}", olddataNull, newdsNull, requestParams, sqlCommands);
					if (RadProgram != null)
					{
						RadProgram.IsExecuting = false;
						if (Helper.IsControlValid(this) && !RadProgram.IsDisposed)
						{
							Helper.ShowException(x);
						}
					}
				}
				finally {
				// Runs on both success and failure, so the wait icon is always hidden and the
				// layout redone while the program is open.
				if (RadProgram != null)
				{
					RadProgram.IsExecuting = false;
					if (!RadProgram.IsDisposed)
						RadProgram.HideWaitIcon();
					if(Helper.IsControlValid(this) && !RadProgram.IsDisposed)
                    {
						this.BeginInvoke(new MethodInvoker(() =>
						{
							HandleLayout();
					}));
                    }
				}
				System.DateTime EndTime = System.DateTime.Now;
				double differenceMS = (EndTime - Starttime).TotalMilliseconds;
				Log.Information(
				"Finished getting data for {programName} with {programId} at {startTime} to {endTime} with {methodName}. It took {differenceMS}",
				program?.MenuName,
				program?.ID,
				Starttime.ToString("dd/MM/yyyy HH:mm:ss:fff"),
				EndTime.ToString("dd/MM/yyyy HH:mm:ss:fff"),
				"RefreshData",
				differenceMS);
				}
		}
	}
}
