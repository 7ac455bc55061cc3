using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using WebOrderModel;

namespace jalvoTra
{
    /// <summary>
    /// Helpers of the shell itself: attached files stored in the database, the session's
    /// validity after sleep, shortcuts from child windows, column formatting of the grids and the
    /// cache loaded after sign-in.
    /// </summary>
    public static partial class Helper
    {
        /// <summary>
        /// The suffixes of the two columns that hold an extra attached document of a column: the
        /// header text plus [0] is its file name, plus [1] its bytes.
        /// </summary>
        public static readonly string[] ERPAttachedDocumentsColumnsName = { "FileName", "FileData" };

        /// <summary>The byte[] columns shown and edited as images.</summary>
        public static readonly string[] ImageColumns = { "Image", "Icon", "Logo" };

        /// <summary>
        /// The link scheme of the whitelabel's own client, registered for remote actions (the
        /// scheme the remote links open with).
        /// </summary>
        public static string WlCustomUrl => WlRemoteLink;

        /// <summary>Raised with the company's id when the user changes the company worked on.</summary>
        public static event Action<int> SelectedCompanyChangedEvent;

        private static void OnSelectedCompanyChanged(elbeLix.Company value)
        {
            SelectedCompanyChangedEvent?.Invoke(value?.Id ?? 0);
        }

        /// <summary>The seconds a program's queries may take: its own DefaultTimeOut, else 60.</summary>
        public static int GetDefaultTimeout(MyjalvoTraSystem program)
        {
            return program?.DefaultTimeOut > 0 ? program.DefaultTimeOut.Value : 60;
        }

        /// <summary>Whether the program's grid shows its context menu right now.</summary>
        public static bool IsProgramContainContextMenu(Rad3Program program)
        {
            Control grid = program?.MdiChild?.RadGrid;
            return grid?.ContextMenuStrip != null && grid.ContextMenuStrip.Visible;
        }

        #region Sleep state and session

        private static DateTime lastResume = DateTime.MinValue;
        private static bool isSuspended = false;
        private static bool powerModeHooked = false;

        /// <summary>Starts following the machine's sleep and wake (once).</summary>
        private static void HookPowerMode()
        {
            if (powerModeHooked)
                return;
            powerModeHooked = true;
            try
            {
                SystemEvents.PowerModeChanged += (s, e) =>
                {
                    if (e.Mode == PowerModes.Suspend)
                        isSuspended = true;
                    else if (e.Mode == PowerModes.Resume)
                    {
                        isSuspended = false;
                        lastResume = DateTime.Now;
                    }
                };
            }
            catch (Exception ex)
            {
                Logger.Log.Warning(ex, "Sleep and wake of the machine cannot be followed");
            }
        }

        /// <summary>
        /// Whether a failed call is explained by the machine's sleep: it sleeps now or woke less
        /// than a minute ago, when the connection is not back yet. Such a call is not repeated.
        /// </summary>
        public static bool SleepStateControl()
        {
            return isSuspended || (DateTime.Now - lastResume) < TimeSpan.FromMinutes(1);
        }

        /// <summary>
        /// Renews the session before an action when it may have lapsed: when the machine slept
        /// since the last confirmation, or that is more than 30 minutes ago.
        /// </summary>
        public static void ReLogin()
        {
            if (loginResult == null)
                return;
            if (lastValidate < lastResume || DateTime.Now - lastValidate > TimeSpan.FromMinutes(30))
                ValidateUser();
        }

        /// <summary>
        /// Loads after sign-in the lookups the screens read from the cache (the employees of the
        /// user's company, the whitelabel's departments and the user's department), and starts
        /// following sleep and wake.
        /// </summary>
        public static void LoadCacheData()
        {
            HookPowerMode();
            try
            {
                if (loginResult?.UserLogin == null)
                    return;
                MDIMain.GetCachedDataTable("mylogins", "select Id, Name, Login, Company from Employees with (nolock) where (Closed is null or Closed > getDate()) and company =@logincompany order by name", "@logincompany", loginResult.UserLogin.Company);
                MDIMain.GetCachedDataTable("employeedepartment", "SELECT ISNULL(DepartmentID,0) FROM [Employees] (NOLOCK) where ID=@EmployeeID", "@EmployeeID", loginResult.UserLogin.ID);
                MDIMain.GetCachedDataTable("wldeparments", "SELECT Name,ID FROM [Departments] (NOLOCK) WHERE WLOperatorID = @WLOperatorID ORDER BY Name", "@WLOperatorID", loginResult.System.WLOperatorId);
            }
            catch (Exception ex)
            {
                Logger.Log.Warning(ex, "The cache data could not be loaded");
            }
        }

        #endregion

        /// <summary>
        /// Gives the shell's shortcuts (F5, Ctrl+S, Ctrl+Shift+S, Ctrl+N, Ctrl+P) pressed in a
        /// child window to the main window. True when the key was one of them and was handled.
        /// </summary>
        public static bool ProcessCmdKey(ref Message msg, Keys modifiers, Control activeControl)
        {
            const int WM_KEYDOWN = 0x0100, WM_SYSKEYDOWN = 0x0104;
            if ((msg.Msg != WM_KEYDOWN && msg.Msg != WM_SYSKEYDOWN) || RadMain.Instance == null)
                return false;
            Keys key = (Keys)(int)msg.WParam & Keys.KeyCode;
            return RadMain.Instance.ProcessShortcut(key | modifiers);
        }

        #region Attached files

        /// <summary>
        /// Stores a file packed (gzip) in jalvoTraAttachedFiles for the record of the table and
        /// gives its id; with an existing file id (not -1) that file's content is replaced.
        /// </summary>
        public static int CompressAndUploadFile(string tableName, int recordId, string filename, int fileId)
        {
            byte[] bytes = HelperWeb.Compress(File.ReadAllBytes(filename));
            string name = Path.GetFileName(filename);
            if (fileId > 0)
            {
                MDIMain.ExecuteNonQuery("UPDATE jalvoTraAttachedFiles SET FileName = @FileName, FileNameBytes = @Bytes, Description = 'compressedfile' WHERE Id = @Id",
                    "@FileName", name, "@Bytes", bytes, "@Id", fileId);
                return fileId;
            }
            object id = MDIMain.ExecuteScalar("INSERT INTO jalvoTraAttachedFiles (TableName, RecordId, FileName, FileNameBytes, Description, CreatedUser, Created) " +
                "OUTPUT INSERTED.Id VALUES (@TableName, @RecordId, @FileName, @Bytes, 'compressedfile', @CreatedUser, GETDATE())",
                "@TableName", tableName, "@RecordId", recordId, "@FileName", name, "@Bytes", bytes, "@CreatedUser", loginResult?.UserLogin?.Login ?? Username);
            return Convert.ToInt32(id);
        }

        /// <summary>
        /// Saves a stored (packed or not) attached file to disk under the given name, in the
        /// company's temp folder when a company is given; null when there is no such file.
        /// </summary>
        public static string DownloadCompressedFile(int fileId, string fileName, int? companyId, string tableName)
        {
            return DownloadFile(fileId, companyId, fileName, tableName);
        }

        /// <summary>
        /// Lets the user pick a file for an attachment column of the row: the file is stored, the
        /// column's "_ERPAttachedFileID" gets its id and the column its name. The old file is
        /// replaced. False when no file was picked.
        /// </summary>
        public static bool UploadFile(DataRow row, string fieldname)
        {
            string filename = OpenFileDialog(fieldname, "All files (*.*)|*.*");
            if (filename == null)
                return false;
            string key = fieldname + "_ERPAttachedFileID";
            int recordId = row.Table.Columns.Contains("ID") && !row.IsNull("ID") ? Convert.ToInt32(row["ID"]) : 0;
            int oldId = row.IsNull(key) ? -1 : Convert.ToInt32(row[key]);
            row[key] = CompressAndUploadFile(row.Table.TableName, recordId, filename, oldId);
            row[fieldname] = Path.GetFileName(filename);
            return true;
        }

        /// <summary>
        /// The company's logo for mails as an inline image (data URI); the whitelabel's logo when
        /// the company has none, empty when neither has one.
        /// </summary>
        public static string GetCompanyEmailLogoByCompanyId(int companyId)
        {
            byte[] logo = DocumentGenerator.DocumentCommon.GetLogoBytes(companyId, null);
            return logo == null || logo.Length == 0 ? string.Empty : "data:image/png;base64," + Convert.ToBase64String(logo);
        }

        #endregion

        /// <summary>
        /// Colours a grid row by the program's column formattings whose condition the row meets:
        /// background colour, text colour and bold text.
        /// </summary>
        public static void ApplyColumnFormatting(RowFormattingEventArgs e, DataRow row, MyjalvoTraColumnFormatting[] formattings)
        {
            if (formattings == null || row == null)
                return;
            foreach (var formatting in formattings)
            {
                if (!row.Table.Columns.Contains(formatting.ColumnName) || !formatting.CanApplyFormatting(row))
                    continue;
                switch ((FormattingType)formatting.FormattingID)
                {
                    case FormattingType.BackgroundColor:
                        e.RowElement.DrawFill = true;
                        e.RowElement.GradientStyle = GradientStyles.Solid;
                        e.RowElement.BackColor = formatting.Color;
                        break;
                    case FormattingType.TextColor:
                        e.RowElement.ForeColor = formatting.Color;
                        break;
                    case FormattingType.BoldFont:
                        e.RowElement.Font = new System.Drawing.Font(e.RowElement.Font ?? Control.DefaultFont, System.Drawing.FontStyle.Bold);
                        break;
                }
            }
        }
    }
}
