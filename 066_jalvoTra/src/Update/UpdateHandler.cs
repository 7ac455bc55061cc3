/*
 * Checks for and installs application updates, driven by the configured version and update URL. A
 * version.json file next to the installer on the server is compared with the local version.
 * Installing downloads the installer into the user's Downloads folder and starts it silently. The
 * sync and async variants share the same path logic and differ in how the loading form stays on
 * screen during the download. The registry helpers at the end stand apart: they look up an
 * uninstall command, run it with scripted keystrokes, and copy settings between registry keys
 * once.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using JsonSerializer = System.Text.Json.JsonSerializer;
using System.Threading.Tasks;
using System.Windows.Forms;
using jalvoTra.Dialogs;
using Microsoft.Win32;
using Serilog;
using Telerik.WinControls;
using Windows.Storage;
using Translations;
using Microsoft.Extensions.Configuration;


namespace jalvoTra.Update
{
    public static class UpdateHandler
    {
        /// <summary>
        /// Run through Translation.GetTranslation before every display.
        /// </summary>
        private const string unableMessage = "Unable to install update\r\nplease re-install manually.";
        public static bool HasUpdate { get; set; }

        public static bool DoUpdateCheck(IConfiguration configuration)
        {
            return "0.0.0.0" != (string)configuration.GetValue(ConfigurationValues.Version) && !string.IsNullOrWhiteSpace((string)configuration.GetValue(ConfigurationValues.UpdateURL));
        }

        public static async Task<bool> CheckForUpdateAsync(IConfiguration configuration)
        {
            var updateUrl = (string)configuration.GetValue(ConfigurationValues.UpdateURL);
            string versionJson;
            try
            {
                // Swaps the URL's last segment for version.json, so a URL ending in /setup.exe
                // becomes one ending in /version.json. A URL ending in '/' has an empty last
                // segment, so Replace throws and the catch returns false.
                var versionUrl = updateUrl.Replace(updateUrl.Split(new[] { '/' }).Last(), "version.json");
                using var client = new WebClient();
                versionJson = await client.DownloadStringTaskAsync(versionUrl);
            }
            catch (Exception)
            {
                return false;
            }
            // Deserialization is outside the try, so malformed JSON throws to the caller instead
            // of returning false.
            var serverVersion = JsonSerializer.Deserialize<InnoVersion>(versionJson);
            if (serverVersion == null) { return false; }

            // Any difference in the version strings counts as an update, whether the server's
            // version is higher or lower.
            return ((string)configuration.GetValue(ConfigurationValues.Version)) != serverVersion.Version;
        }

        /// <summary>
        /// Same steps as CheckForUpdateAsync, but blocks the calling thread during the download.
        /// </summary>
        public static bool CheckForUpdate(IConfiguration configuration)
        {

            var updateUrl = (string)configuration.GetValue(ConfigurationValues.UpdateURL);
            string versionJson;
            try
            {
                using var client = new WebClient();
                var versionUrl = updateUrl.Replace(updateUrl.Split(new[] { '/' }).Last(), "version.json");
                versionJson = client.DownloadString(versionUrl);
            }
            catch (Exception)
            {
                return false;
            }
            var serverVersion = JsonSerializer.Deserialize<InnoVersion>(versionJson);
            if (serverVersion == null) { return false; }

            return ((string)configuration.GetValue(ConfigurationValues.Version)) != serverVersion.Version;
        }

        public static async Task<bool> InstallUpdateAsync(IConfiguration configuration, Point? centerPoint = null)
        {
            var programName = (string)configuration.GetValue(ConfigurationValues.Application);
            var updateUrl = (string)configuration.GetValue(ConfigurationValues.UpdateURL);
            var exeName = updateUrl.Split(new[] { '/' }).Last();
            // Example: Application " My/App " and an installer named setup.exe give
            // "<Downloads>\MyApp_setup.exe"; dropping the slashes keeps the name from forming a
            // subfolder.
            var downloadPath = getDownloadFolder() + "\\" + programName.Trim().Replace("/", "") + "_" + exeName;
            var loadingIcon = new LoadingIconForm
            {
                Text = "Downloader " + programName,
                TopMost = true,
                Width = 208,
                StartPosition = FormStartPosition.CenterScreen
            };
            if (centerPoint != null)
            {
                // Centres the form on the given point; with X at 1000 and a width of 208, its left
                // edge is at 896.
                loadingIcon.DesktopLocation = new Point(centerPoint.Value.X - loadingIcon.Width / 2, centerPoint.Value.Y - loadingIcon.Height / 2);
            }
            loadingIcon.Show();
            try
            {
                var client = new HttpClient();
                var installerFile = await client.GetByteArrayAsync(updateUrl);
                if (installerFile == null)
                {
                    loadingIcon.Close();
                    RadMessageBox.Show(Translation.GetTranslation(unableMessage), programName, MessageBoxButtons.OK, RadMessageIcon.Error);
                    return false;
                }
                File.WriteAllBytes(downloadPath, installerFile);
                // Returns as soon as the installer process starts; it does not wait for the
                // installer to finish.
                RunUpdateInstaller(downloadPath);
                loadingIcon.Close();
                return true;
            }
            catch (Exception ex)
            {
                // Download, write and start failures all end here: the form is closed, the
                // exception is logged and the user is told to reinstall manually.
                loadingIcon.Close();
                Logger.Log.Warning(ex, "Unable to install update for {program}", programName);
                RadMessageBox.Show(Translation.GetTranslation(unableMessage), programName, MessageBoxButtons.OK, RadMessageIcon.Error);
                return false;
            }

        }

        public static bool InstallUpdate(IConfiguration configuration)
        {
            var programName = (string)configuration.GetValue(ConfigurationValues.Application);
            var updateUrl = (string)configuration.GetValue(ConfigurationValues.UpdateURL);
            var exeName = updateUrl.Split(new[] { '/' }).Last();
            var downloadPath = getDownloadFolder() + "\\" + programName.Trim().Replace("/", "") + "_" + exeName;
            // The loading form runs modally on its own thread, so it keeps painting while this
            // thread blocks in DownloadData; it is ended by aborting that thread.
            var loadingIconThread = new System.Threading.Thread(new System.Threading.ThreadStart(delegate
            {
                var form = new LoadingIconForm
                {
                    Text = "Downloader " + programName,
                    TopMost = true,
                    Width = 208,
                    StartPosition = FormStartPosition.CenterScreen
                };
                form.ShowDialog();
            }));
            loadingIconThread.Start();
            try
            {
                var installerFile = new WebClient().DownloadData(updateUrl);
                if (installerFile == null)
                {
                    if (loadingIconThread.IsAlive)
                    {
                        loadingIconThread.Abort();
                    }
                    RadMessageBox.Show(Translation.GetTranslation(unableMessage), programName, MessageBoxButtons.OK, RadMessageIcon.Error);
                    return false;
                }

                File.WriteAllBytes(downloadPath, installerFile);
                RunUpdateInstaller(downloadPath);
                if (loadingIconThread.IsAlive)
                {
                    loadingIconThread.Abort();
                }
                return true;
            }
            catch (Exception ex)
            {
                if (loadingIconThread.IsAlive)
                {
                    loadingIconThread.Abort();
                }
                Logger.Log.Warning(ex, "Unable to install update for {program}", programName);
                RadMessageBox.Show(Translation.GetTranslation(unableMessage), programName, MessageBoxButtons.OK, RadMessageIcon.Error);
                return false;
            }
        }

        private static string getDownloadFolder()
        {
            // Resolves the current user's Downloads folder through the Windows.Storage
            // UserDataPaths API.
            return UserDataPaths.GetDefault().Downloads;
        }

        private static void RunUpdateInstaller(string downloadPath)
        {
            // Starts the downloaded file with the /SILENT argument and keeps no handle to wait on.
            var p = new Process
            {
                StartInfo =
               {
                 FileName = downloadPath,
                 Arguments = "/SILENT"
               }
            };
            p.Start();
        }

        #region old code

        /// <summary>
        /// Scans the current user's Uninstall subkeys and returns the UninstallString of the first
        /// entry whose DisplayName equals programName, or defaultValue when none matches;
        /// CreateSubKey opens the parent key, creating it if absent.
        /// </summary>
        public static string GetUninstallString(string programName, string defaultValue = "")
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall");
            var subkeys = key.GetSubKeyNames();

            foreach (var subkey in subkeys)
            {
                if ((string)key.OpenSubKey(subkey).GetValue("DisplayName", "") == programName)
                {
                    return (string)key.OpenSubKey(subkey).GetValue("UninstallString", defaultValue);
                }
            }
            return defaultValue;
        }

        public static void UninstallClickonce(string uninstall)
        {
            using (var process = new Process())
            {
                process.StartInfo.FileName = "cmd";
                process.StartInfo.Arguments = $"/c {uninstall}";
                process.Start();

                // The six-second wait gives the uninstall window time to appear. The keystrokes
                // Tab, Down, Tab and Enter (~ in SendKeys) go to whichever window has focus, then
                // cmd gets up to 30 seconds to exit.
                Task.Delay(6000).Wait();
                SendKeys.SendWait("{TAB}{DOWN}{TAB}~");
                if (!process.HasExited)
                {
                    process.WaitForExit(30000);
                }

            }
        }

        /// <summary>
        /// Copies string values from an older registry key under the same company into the current
        /// product's key, once. It runs only for the product name checked below. A "Done" marker
        /// under MigrateRegistry in the new key stops repeat runs, and it is also set when there is
        /// nothing to copy.
        /// </summary>
        public static void MigrateRegistry()
        {
            if ("ipoffice" != Application.ProductName)
            {
                return;
            }
            var newRegistry = Registry.CurrentUser.CreateSubKey("Software\\" + Application.CompanyName + "\\" + Application.ProductName + "\\1.0.0.0");
            if ((string)newRegistry.GetValue("MigrateRegistry", "") == "Done") { return; }

            var migrateFrom = Registry.CurrentUser.OpenSubKey("Software\\" + Application.CompanyName + "\\zalmenixPublish\\1.0.0.0");
            if (migrateFrom == null)
            {
                newRegistry.SetValue("MigrateRegistry", "Done");
                return;
            }

            string[] valuenames = migrateFrom.GetValueNames();
            foreach (var valueName in valuenames)
            {
                newRegistry.SetValue(valueName, (string)migrateFrom.GetValue(valueName, ""));
            }

            // The Settings subkey is optional; when it is missing, the empty array skips the loop.
            // Its values go into a Settings subkey of the new key.
            string[] subValuenames = migrateFrom.OpenSubKey("Settings")?.GetValueNames() ?? Array.Empty<string>();
            foreach (var valueName in subValuenames)
            {
                newRegistry.CreateSubKey("Settings").SetValue(valueName, (string)migrateFrom.OpenSubKey("Settings").GetValue(valueName, ""));
            }
            newRegistry.SetValue("MigrateRegistry", "Done");
        }
        #endregion
    }
}
