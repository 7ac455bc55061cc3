/*
 * Shows call recordings for the current company in a grid, but only after the user passes a
 * password prompt, and lets each row be downloaded or played as an MP3. Loading and company
 * changes both run PromtForPassword. On success it resets the date range to the current UTC time,
 * wires the cell-click handler and calls RefreshData, which loads rows through
 * AfterGridViewRefresh and GetDataSource and then adds the command columns. The passwords typed at
 * the prompt are kept in fields and sent with every list and download request. The isDate flag is
 * cleared while the form changes dates or the grid itself, and OnRefresh only reloads while it is
 * set.
 */
using Autofac;
using CommonDTO;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Localization;
using Translations;
using WPFDialogs.Interfaces;
using ApiClients.RecordingAPI.Interfaces;
using RecordingSystem.Contracts.Enums;
using jalvoTra;
using RecordingSystem.Contracts.DTOs;
using System.Diagnostics;

namespace jalvano
{
    internal class frmRecordings : frmStatisticsBase
    {
        private readonly IRecordingClient recordingClient;
        private readonly IDialogHandler dialogHandler;
        private string passwordOne;
        private string passwordTwo;
        /// <summary>
        /// Column names that Grid_CellClick acts on; they match the Name values of the command
        /// columns that RefreshData adds.
        /// </summary>
        private List<string> acceptedClicks = new List<string>() { "Play", "Download" };

        public frmRecordings()
        {
            recordingClient = IOC.diContainer.Resolve<IRecordingClient>();
            dialogHandler = IOC.diContainer.Resolve<IDialogHandler>();
        }

        protected override void OnLoad(EventArgs e)
        {
            // The password prompt is the whole load step: the date range, click handler and data
            // are set up only when it succeeds.
            PromtForPassword();
        }

        public override async void OnCompanyChanged()
        {
            PromtForPassword();
            await AfterGridViewRefresh();
        }

        public async override void OnRefresh(ipoRefreshReason reason)
        {
            // isDate is false while this form is loading or handling a click, so a refresh
            // requested then is ignored.
            if (isDate)
            {
                if (!IsTrueDate(btnDateTime.FromDateValue) || !IsTrueDate(btnDateTime.ToDateValue))
                    return;

                await AfterGridViewRefresh();
            }
        }

        private async void RefreshData()
        {
            try
            {
                isDate = false;

                await AfterGridViewRefresh();

                // The check on "Download" keeps a later successful prompt, such as after a company
                // change, from appending a second pair of command columns.
                if (!Grid.Columns.Any(c => c.Name == "Download"))
                {
                    GridViewCommandColumn col = new GridViewCommandColumn() { DefaultText = "Download", Name = "Download", UseDefaultText = true };
                    Grid.Columns.Add(col);

                    col = new GridViewCommandColumn() { DefaultText = "Play", Name = "Play", UseDefaultText = true };
                    Grid.Columns.Add(col);
                }

                BestFitColumns(Grid);
            }
            finally
            {
                isDate = true;
            }
        }

        private async Task AfterGridViewRefresh()
        {
            try
            {
                isDate = false;

                ShowWaitForm();

                // A reversed range is collapsed: if To is earlier than From, From is moved to To,
                // so the query covers a single point in time rather than an empty span.
                if (btnDateTime.ToDateValue < btnDateTime.FromDateValue)
                    btnDateTime.FromDateValue = (DateTime)btnDateTime.ToDateValue;

                try
                {
                    DataSet response = await GetDataSource();
                    Grid.DataSource = response.Tables["CDR"].DefaultView;
                    FormatGrid();
                }
                catch (Exception ex)
                {
                    Helper.ShowException(ex);
                    return;
                }

                BestFitColumns(Grid);
            }
            finally
            {
                isDate = true;

                HideWaitForm();
            }
        }

        private void FormatGrid()
        {
            if (Grid == null)
                return;

            // Columns are looked up by name from the CDR table, so a missing column here throws
            // rather than being skipped.
            Grid.Columns["CompanyId"].IsVisible = false;
            Grid.Columns["LengthSeconds"].IsVisible = false;
            Grid.Columns["Created"].IsVisible = false;

            // Moves the column at index 2 to index 1, swapping the second and third visible
            // positions of the table's column order.
            Grid.Columns.Move(2, 1);
        }

        private async Task<DataSet> GetDataSource()
        {
            CommonDTO.ResponseDTO<List<RecordingDTO>> response = await recordingClient.GetRecordings(Helper.company.Id, btnDateTime.FromDateValue, (DateTime)btnDateTime.ToDateValue, RadMain.Instance.SearchText,passwordOne,passwordTwo);

            if (!response.Success)
            {
                dialogHandler.ShowErrors(Text, response.Errors);
                // On failure the errors are shown and an empty list is converted under the same
                // table name, so the caller still reads a "CDR" table instead of getting null.
                return new List<RecordingDTO>().ToDataSet("CDR");
            }
            else
            {
                return response.Data.ToDataSet("CDR");
            }
        }

        private async void Grid_CellClick(object sender, GridViewCellEventArgs e)
        {
            try
            {
                isDate = false;

                ShowWaitForm();
            
                // Negative row indexes, such as header cells, are skipped, as are clicks on any
                // column other than the two command columns.
                if(acceptedClicks.Contains(e.Column.Name) && e.RowIndex >= 0)
                {
                    // The purpose tells the server which action the download serves: Play asks for
                    // LISTEN_MP3 and Download asks for DOWNLOAD_MP3.
                    RecordingDownloadPurpose purpose = e.Column.Name.Equals("Play")? RecordingDownloadPurpose.LISTEN_MP3 : RecordingDownloadPurpose.DOWNLOAD_MP3;

                    // Both addresses are gathered before either download and sent with the
                    // request; an address that could not be found is passed as an empty string or
                    // null.
                    string privateIP = GetLocalIPAddress();
                    string publicIP = await GetExternalIpAddress();


                    int recordingId = Convert.ToInt32(Grid.Rows[e.RowIndex].Cells["ID"].Value);
                    DateTime startTime = Convert.ToDateTime(Grid.Rows[e.RowIndex].Cells["Starttime"].Value);

                    string FromNumber = Grid.Rows[e.RowIndex].Cells["FromNumber"].Value?.ToString() ?? "";
                    string ToNumber = Grid.Rows[e.RowIndex].Cells["ToNumber"].Value?.ToString() ?? "";
                    bool isIncoming = Convert.ToBoolean(Grid.Rows[e.RowIndex].Cells["isIncoming"].Value);

                    // A DBNull employee id becomes null, so it is left out of the file name below.
                    string employeeIDa = Grid.Rows[e.RowIndex].Cells["EmployeeIDa"].Value != DBNull.Value ? Grid.Rows[e.RowIndex].Cells["EmployeeIDa"].Value.ToString() : null;
                    string employeeIDb = Grid.Rows[e.RowIndex].Cells["EmployeeIDb"].Value != DBNull.Value ? Grid.Rows[e.RowIndex].Cells["EmployeeIDb"].Value.ToString() : null;

                    string InOut = isIncoming ? "Incoming" : "Outgoing";
                    // The name uses UTC time with zero-padded fields, giving
                    // Incoming_YYYYMMDD-HHMMSS_from_to[_a][_b].mp3; for example, hour 9 is written
                    // as "09".
                    startTime = startTime.ToUniversalTime();

                    string fileName = InOut;
                    fileName += "_" + startTime.Year.ToString("D4");
                    fileName += startTime.Month.ToString("D2");
                    fileName += startTime.Day.ToString("D2");
                    fileName += "-" + startTime.Hour.ToString("D2");
                    fileName += startTime.Minute.ToString("D2");
                    fileName += startTime.Second.ToString("D2");
                    fileName += "_" + FromNumber;
                    fileName += "_" + ToNumber;

                    if (!String.IsNullOrEmpty(employeeIDa))
                    {
                        fileName += "_" + employeeIDa;
                    }

                    if (!String.IsNullOrEmpty(employeeIDb))
                    {
                        fileName += "_" + employeeIDb;
                    }
                    fileName += ".mp3";

                    if (e.Column.Name.Equals("Download"))
                    {
                        Helper.LogAction("Recordings", 304, "download - " + fileName);
                        SaveFileDialog saveSoundFileDialog = new SaveFileDialog { FileName = fileName, Filter = "mp3 lydfil|*.mp3", Title = "Gem en lydoptagelse" };

                        // Nothing is downloaded unless the user confirms a target path.
                        if (saveSoundFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            try
                            {
                                CommonDTO.ResponseDTO<MemoryStream> response = await recordingClient.DownloadFile(Helper.company.Id, recordingId, purpose, passwordOne, passwordTwo, privateIP, publicIP);

                                if (!response.Success)
                                {
                                    dialogHandler.ShowErrors(Text, response.Errors);
                                    // Returning here still runs the outer finally, so the wait
                                    // form is hidden.
                                    return;
                                }

                                // FileMode.Create overwrites an existing file at the chosen path.
                                using (var file = new FileStream(saveSoundFileDialog.FileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                                {
                                    byte[] bytes = response.Data.ToArray();
                                    file.Write(bytes, 0, bytes.Length);
                                    file.Close();
                                }
                            }
                            catch (Exception ex)
                            {
                                Helper.ShowException(ex);
                            }
                        }
                    }
                    else if (e.Column.Name.Equals("Play"))
                    {
                        Helper.LogAction("Recordings", 304, "play - " + fileName);
                        // GetTempFileName creates an empty temp file, and the appended extension
                        // gives a second, new path that ends in .mp3.
                        string tempPath = Path.GetTempFileName() + ".mp3";
                        try
                        {
                            CommonDTO.ResponseDTO<MemoryStream> response = await recordingClient.DownloadFile(Helper.company.Id, recordingId, purpose, passwordOne, passwordTwo, privateIP, publicIP);

                            if (!response.Success)
                            {
                                dialogHandler.ShowErrors(Text, response.Errors);
                                return;
                            }

                            File.WriteAllBytes(tempPath, response.Data.ToArray());

                            // Process.Start is given the .mp3 file path rather than a program.
                            Process.Start(tempPath);
                        }
                        catch (Exception ex)
                        {
                            Helper.ShowException(ex);
                        }
                    }
                }
            }
            finally
            {
                isDate = true;

                HideWaitForm();
            }
        }

        private string GetLocalIPAddress()
        {
            try
            {
                var host = Dns.GetHostEntry(Dns.GetHostName());
                // Takes the first IPv4 address of this host; if there is none, FirstOrDefault
                // yields null, ToString throws, and the catch returns "".
                var ipAddress = host.AddressList.Where(x => x.AddressFamily == AddressFamily.InterNetwork).FirstOrDefault();

                return ipAddress.ToString();
            }
            catch
            {
                return "";
            }
        }

        private async Task<string> GetExternalIpAddress()
        {
            try
            {
                // The service's plain-text reply ends in a line break, which Trim removes before
                // the text is parsed.
                var externalIpString = (await new HttpClient().GetStringAsync("http://icanhazip.com")).Replace("\\r\\n", "").Replace("\\n", "").Trim();
                // Text that does not parse as an address gives null, while a failed request gives
                // "", so callers can receive either one.
                if (!IPAddress.TryParse(externalIpString, out IPAddress ip))
                    return null;
                return ip?.ToString() ?? "";
            }
            catch
            {
                return "";
            }
        }

        private void PromtForPassword()
        {

            // These locals hide the fields of the same names; the fields are set explicitly below
            // with this.
            string password = null;
            string passwordOne = null;
            string passwordTwo = null;

            string companyPasswordString = null;

            DataRow company = Helper.GetCompany(Helper.company.Id);
            // If no company row is found, no prompt is shown, all values stay null and the check
            // below denies access.
            if (company != null)
            {
                companyPasswordString = Helper.GetText(company, "RecordingPassword");
                // A company with its own recording password gets one prompt compared against it;
                // otherwise two prompts are checked against a fixed pair.
                if (!String.IsNullOrWhiteSpace(companyPasswordString))
                {
                    password = frmInputBox.ShowInputForm(Text, Translation.GetTranslation("Password"), "", true);
                    this.passwordOne = password;
                }
                else
                {
                    passwordOne = frmInputBox.ShowInputForm(Text, $"{Translation.GetTranslation("Password")} 1", "", true);
                    passwordTwo = frmInputBox.ShowInputForm(Text, $"{Translation.GetTranslation("Password")} 2", "", true);
                    this.passwordOne = passwordOne;
                    this.passwordTwo = passwordTwo;
                }
            }

            // The pair is accepted in either order, so entering the second value first and the
            // first value second still passes.
            if ((passwordOne == "<RECORDING_PASSWORD_1>" && passwordTwo == "<RECORDING_PASSWORD_2>") ||
                (passwordTwo == "<RECORDING_PASSWORD_1>" && passwordOne == "<RECORDING_PASSWORD_2>") ||
                (!String.IsNullOrWhiteSpace(companyPasswordString) && password == companyPasswordString))
            {
                Helper.LogAction("Recordings", 304, "User Logged in.");
                isDate = false;

                // The date picker is rebuilt and set to the current UTC time while isDate is
                // false, so these assignments do not start a refresh through OnRefresh.
                btnDateTime = RadProgram.GetAdvanceDate(btnDateName);
                btnDateTime.FromDateValue = DateTime.UtcNow;
                btnDateTime.ToDateValue = DateTime.UtcNow;

                isDate = true;

                // The handler is detached before it is added, so repeated company changes keep a
                // single attachment.
                Grid.CellClick -= new GridViewCellEventHandler(Grid_CellClick);
                Grid.CellClick += new GridViewCellEventHandler(Grid_CellClick);

                RefreshData();
            }
            else
            {
                Helper.LogAction("Recordings", 304, "User Failed to log in.");
                RadMessageBox.Show(Translation.GetTranslation("Access denied - attempt logged!"), Text, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                // Close is queued through BeginInvoke, so it runs after the current call, such as
                // OnLoad, has returned.
                BeginInvoke(new MethodInvoker(Close));
                // HasChanges is cleared before the queued close runs.
                HasChanges = false;
            }
        }
    }
}
