/*
 * Handles ribbon commands for the router grid: showing a router's stored configuration, and
 * launching an external remote-access program against the router's IP address. Both paths start
 * from the selected row's RouterMacAddress, which is looked up in the status table to get the
 * router's ip or type. Before launching, the program's executable is searched for in the
 * application folder and in the folder above bin. Its version is then checked through the
 * generic-system service, which may download a replacement and remove older copies. The shared
 * allFiles field carries the search result from ProgramConnect into UpdateProgram, so the search
 * must run first.
 */
using BackendService.WCF.Client;
using BackendService.WCF.DataService.Contracts;
using jalvoTra;
using jalvoTra.RibbonClasses;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls;
using WebOrderModel;

namespace jalvano.RibbonClasses
{
    public class CompanyRouters : RibbonClass
    {
        /// <summary>
        /// Created lazily by ServiceFactory and then reused for every later update check; it maps
        /// only IGenericSystem to its endpoint.
        /// </summary>
        IWCFServiceFactory _serviceFactory;
        private IWCFServiceFactory ServiceFactory
        {
            get
            {
                if (_serviceFactory == null)
                {
                    _serviceFactory = new WCFServiceFactory(new Dictionary<Type, IWCFConfiguration>{
                    {
                        typeof(IGenericSystem),new WCFConfiguration(@"net.tcp://generic-system.example:50002/api/GenericSystemService/v1/")
                    }});
                }
                return _serviceFactory;
            }
        }

        /// <summary>
        /// Built once from Helper.Username and Helper.Password on first use, so later changes to
        /// those values are not picked up by this instance.
        /// </summary>
        IUser _wcfUser;
        private IUser WcfUser
        {
            get
            {
                if (_wcfUser == null)
                {
                    _wcfUser = new WCFUser(Helper.Username, Helper.Password);
                }
                return _wcfUser;
            }
        }

        public CompanyRouters()
        {
        }

        /// <summary>
        /// The command name is trimmed and lower-cased before matching, so ribbon command names
        /// match case-insensitively; unknown commands are ignored.
        /// </summary>
        public override void OnCommand(MyjalvoTraRibbon command)
        {
            string cmd = command.Command.Trim().ToLower();
            switch (cmd)
            {
                case "showconfig":
                    ShowConfig(SelectedRow);
                    break;

                // Both connect commands share ProgramConnect and differ only in the executable
                // name prefix and the fixed argument tail placed after the IP address.
                case "puttyconnect":
                    ProgramConnect(SelectedRow, "putty", "-l ROUTER_USER -pw ROUTER_PASSWORD");
                    break;
                case "winboxconnect":
                    ProgramConnect(SelectedRow, "winbox", "ROUTER_USER ROUTER_PASSWORD");
                    break;
            }
        }

        /// <summary>
        /// Does nothing without a selected row. The row's MAC is resolved to an IP through the
        /// status table; a blank IP stops with a message that names the MAC.
        /// </summary>
        private void ProgramConnect(DataRow selectedRow, string programname, string ipaddressArg)
        {
            if(selectedRow != null)
            {
                var mac = Helper.GetText(selectedRow, "RouterMacAddress");
                var ip = GetColumnContentFromStatusTable("ip", mac);
                if (!string.IsNullOrWhiteSpace(ip))
                {
                    // Every candidate folder is searched in order, and a later folder with matches
                    // overwrites the earlier result, so the last folder holding the program wins.
                    // If no folder matches, possiblepath and appname stay empty and the start
                    // attempt ends in the exception handler of ExecuteExternalProcess.
                    List<string> pathList = GetPath();
                    string programName = programname;
                    string possiblepath = string.Empty;
                    string appname = string.Empty;
                    foreach (string path in pathList)
                    {
                        var files = GetAllFiles(programName, path);
                        if (files.Length == 0)
                        {
                            continue;
                        }
                        possiblepath = path;
                        // UpdateProgram reads allFiles directly, so the field must hold this
                        // folder's matches before that call.
                        allFiles = files;
                        appname = allFiles[0].FullName;
                        appname = UpdateProgram(appname, programName, path);
                    }
                    var arguments = string.Format("{0} "+ ipaddressArg, ip);
                    ExecuteExternalProcess(possiblepath, appname, arguments);
                }
                else
                {                    
                    RadMessageBox.Show(Translations.Translation.GetTranslation("No ipaddress found for this MAC-address!"), Translations.Translation.GetTranslation("Router config NOT found ") + mac, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
            }
            
        }

        /// <summary>
        /// Starts the program without waiting for it to exit. Any start failure, such as an empty
        /// or missing path, is caught and shown through Helper.ShowException; ErrorDialog asks the
        /// system to show its own dialog when the process cannot be started.
        /// </summary>
        private void ExecuteExternalProcess(string apppath, string appname, string arguments)
        {
            Process process = new Process();
            process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
            process.StartInfo.ErrorDialog = true;
            process.StartInfo.FileName = Path.Combine(apppath, appname);
            process.StartInfo.Arguments = arguments;

            try
            {
                process.Start();
            }
            catch (Exception ex)
            {
                jalvoTra.Helper.ShowException(ex);
            }
        }

        /// <summary>
        /// Returns the unescaped base directory first. When that path contains a bin segment, it
        /// also returns the part before the first occurrence of bin, e.g. C:\App\bin\Debug\ adds
        /// C:\App\. The check runs on the raw path, while both stored entries are unescaped, so %20
        /// becomes a space.
        /// </summary>
        private List<string> GetPath()
        {
            List<string> path = new List<string>();
            string localPath = AppDomain.CurrentDomain.BaseDirectory;
            path.Add(Uri.UnescapeDataString(localPath));
            if (localPath.Contains("\\bin\\") || localPath.Contains("/bin/"))
            {
                int index = localPath.IndexOf("bin");
                if (index > 0)
                {
                    localPath = localPath.Substring(0, index);
                    path.Add(Uri.UnescapeDataString(localPath));
                }
            }
            return path;
        }

        /// <summary>
        /// Holds the executables found by the most recent GetAllFiles call made in ProgramConnect;
        /// UpdateProgram depends on it.
        /// </summary>
        FileInfo[] allFiles;
        /// <summary>
        /// Matches files named prefix*.exe directly in apppath, without subfolders, so for the
        /// prefix putty both putty.exe and putty0.76.exe are found.
        /// </summary>
        private FileInfo[] GetAllFiles(string appPartName, string apppath)
        {
            DirectoryInfo dir = new DirectoryInfo(apppath);
            FileInfo[] files = dir.GetFiles(appPartName + "*" + ".exe");
            return files;
        }

        /// <summary>
        /// Asks the service whether the local copy is current, sending the version taken from its
        /// name and its bytes. When a new version exists or several copies are present, the
        /// returned bytes are written under the plain prefix name and the extra copies are removed.
        /// The result is the name to launch, or the original name if writing failed.
        /// </summary>
        private string UpdateProgram(string appname, string appPartName, string apppath)
        {
            string newappname = appname;
            using (var gsServiceReader = ServiceFactory.CreateWCFService<IGenericSystem>(WcfUser))
            {
                // The version is whatever follows the prefix in the file name: putty0.76.exe with
                // prefix putty gives 0.76, and putty.exe gives an empty string.
                var appnamewithoutheader = Path.GetFileNameWithoutExtension(appname);
                var filebytes = File.ReadAllBytes(allFiles[0].FullName);
                var version = appnamewithoutheader.Substring(appPartName.Length, appnamewithoutheader.Length - appPartName.Length);
                FileDownloadDTO fileDownloadInfo = gsServiceReader.Instance.GetFileDownloadInfo(appPartName, version, filebytes);
                if (fileDownloadInfo.IsNewVersion || allFiles.Length > 1)
                {
                    // The canonical name is the prefix plus the original extension, e.g.
                    // putty.exe, whatever the version string was.
                    newappname = appPartName + Path.GetExtension(appname);
                    #region createaftername
                    try
                    {
                        if (fileDownloadInfo.FileBytes != null)
                        {
                            // FileMode.Create overwrites an existing file of that name. Nothing is
                            // written when the service returns no bytes, yet newappname still
                            // points at the canonical name.
                            using (FileStream fs = new FileStream(Path.Combine(apppath, newappname), FileMode.Create, FileAccess.Write))
                            {
                                fs.Write(fileDownloadInfo.FileBytes, 0, fileDownloadInfo.FileBytes.Length);
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        Logger.Log.Error(exception, exception.Message);
                        var reason = Translations.Translation.GetTranslation("has not been updated! Please contact development department for support");

                        RadMessageBox.Show(appname +" "+ reason, Translations.Translation.GetTranslation("Company Routers"), MessageBoxButtons.OK, RadMessageIcon.Info);
                        // On a failed write the original executable name is returned, so the
                        // existing copy is still launched.
                        return appname;
                    }
                    #endregion createaftername

                    #region deleteOldVerions
                    try
                    {
                        // Cleanup acts only when more than one copy was found. A copy whose bytes
                        // differ from the downloaded file is deleted; otherwise any copy not
                        // already named with the canonical name is deleted. With no downloaded
                        // bytes, every copy except one named exactly like the canonical name is
                        // deleted.
                        foreach (System.IO.FileInfo fileInfo in allFiles)
                        {
                            if (allFiles.Length > 1)
                            {
                                if(fileDownloadInfo.FileBytes != null && !FileEquals(fileDownloadInfo.FileBytes, fileInfo.FullName))
                                {
                                    fileInfo.Delete();
                                }
                                else if (fileInfo.Name != newappname && allFiles.Length > 1)
                                {
                                    fileInfo.Delete();
                                }
                                else if(fileInfo.Name != newappname)
                                {
                                    File.Move(fileInfo.Name, fileInfo.Name.Replace(fileInfo.Name, newappname));
                                }
                            }

                        }
                    }
                    catch (Exception exception)
                    {
                        // A failed delete is logged and reported, but the canonical name is still
                        // returned.
                        Logger.Log.Error(exception, exception.Message);
                        var reason = Translations.Translation.GetTranslation("could not be deleted! Please contact development department for support");

                        RadMessageBox.Show(appname + " " + reason, Translations.Translation.GetTranslation("Company Routers"), MessageBoxButtons.OK, RadMessageIcon.Info);
                    }
                    #endregion deleteoldversions
                }
            }
            return newappname;
        }

        /// <summary>
        /// Compares lengths first, then byte by byte, returning false at the first difference; the
        /// whole folder file is read into memory.
        /// </summary>
        private bool FileEquals(byte[] fileInDB, string filefromFolder)
        {
            byte[] bytes = File.ReadAllBytes(filefromFolder);
            if (fileInDB.Length == bytes.Length)
            {
                for (int i = 0; i < fileInDB.Length; i++)
                {
                    if (fileInDB[i] != bytes[i])
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Looks up the router type by MAC, then loads the newest config row for that type that
        /// either matches the MAC or has no MAC. Because both sets are merged and ordered by id, a
        /// newer default row wins over an older MAC-specific one.
        /// </summary>
        private void ShowConfig(DataRow selectedRow)
        {
            if (selectedRow != null)
            {
                var mac = Helper.GetText(selectedRow, "RouterMacAddress");
                var type = GetColumnContentFromStatusTable("type", mac);
                var sql = @"WITH conf AS (
SELECT * FROM [Mikrotik].[dbo].[config] WHERE [type] = @type AND [mac] = @mac
UNION ALL
SELECT * FROM [Mikrotik].[dbo].[config] WHERE [type] = @type AND [mac] is NULL
) SELECT top 1 [config], [mac], [type] FROM conf
ORDER BY id DESC";

                DataTable dataTable = MDIMain.GetDataTable(sql, "@type", "@mac", type, mac);
                if (dataTable.Rows.Count > 0)
                {
                    var config = Helper.GetText(dataTable.Rows[0], "config");
                    // The config column holds Base64 text, which is decoded as UTF-8 before
                    // display.
                    var decodedconfig = Helper.DecodeStringFromBase64(config, Encoding.UTF8);
                    var routertype = Helper.GetText(dataTable.Rows[0], "type");
                    var routermac = Helper.GetText(dataTable.Rows[0], "mac");
                    // A blank mac in the returned row means the default config was used, and the
                    // header says so instead of showing a MAC.
                    var header = string.Format("{0} {1} - {2}", Translations.Translation.GetTranslation("Router config for"), routertype, string.IsNullOrWhiteSpace(routermac) ? "DEFAULT config, no config for specified macaddress found!" : "MAC: " + routermac);
                    var config_form = new frmTextColumnDetails(header, decodedconfig);
                    config_form.ShowDialog();
                }
                else
                {
                    RadMessageBox.Show(Translations.Translation.GetTranslation("No configuration exist for this router model!"), Translations.Translation.GetTranslation("Router config NOT found") + mac, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
            }
        }
        /// <summary>
        /// columnname is placed into the SQL text and also used to read the result, so it must be a
        /// real column of the status table. Returns an empty string when the MAC has no status row;
        /// if there are several rows, only the first is used.
        /// </summary>
        private string GetColumnContentFromStatusTable(string columnname, string mac)
        {
            string sql = "SELECT s." + columnname + " FROM [Mikrotik].[dbo].[status] s (NOLOCK) WHERE s.[mac] = @mac";
            DataTable dataTable = MDIMain.GetDataTable(sql, "@mac", mac);
            string content = "";
            if (dataTable.Rows.Count > 0)
            {
                content = Helper.GetText(dataTable.Rows[0], columnname);
            }
            return content;
        }

        public override void OnSelectedRowChanged()
        {
            UpdateButtonVisibilities();
        }

        /// <summary>
        /// Only the visibility of showconfig follows the selection; the connect commands are not
        /// toggled here.
        /// </summary>
        private void UpdateButtonVisibilities()
        {
            SetCommandVisibility("showconfig", SelectedRow != null);
        }
    }
}
