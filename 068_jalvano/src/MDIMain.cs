/*
 * Sends parcel-label print and cancel requests as HTTP GETs to a service URL read from the
 * ParcelProviders table, and runs remote commands that open tasks, orders or leads.
 * PackageLabelPrinterService loads the URL once in its constructor; PrintPackageLabel and
 * CancelPackageLabel both build their requests from it and pass them to MakeRequest, which turns
 * every failure into a false result. RemoteActions handles a batch of commands, running setup
 * before the first one.
 */
using jalvoTra;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Telerik.WinControls;

namespace jalvano
{

    /// <summary>
    /// Handles the printing of the parcel label using the parcel web service
    /// </summary>
    public class PackageLabelPrinterService
    {
        private string wlOperator;
        private string packageProvider;
        private string userLogin;
        private string serviceUrl;

        public PackageLabelPrinterService(string wlo, string login, string provider = "")
        {
            wlOperator = wlo;
            packageProvider = provider;
            userLogin = login;
            string select = @"SELECT TOP 1 URL FROM [PBXCommon].[dbo].[ParcelProviders]";
            // Without a provider there is no where clause, so the first row's URL is used;
            // otherwise single quotes are doubled, so "O'Neil" becomes 'O''Neil' in the filter.
            serviceUrl = (string)jalvoTra.MDIMain.ExecuteScalar(select + (string.IsNullOrEmpty(provider) ? "" : " where Name like '" + packageProvider.Replace("'", "''") + "'"));
        }

        public bool PrintPackageLabel(string orderID, int quantity = 1)
        {
            // A URL may already be loaded, but nothing is sent unless a provider was given.
            if (string.IsNullOrEmpty(packageProvider))
                return false;

            //Replace placeholders in the service URL with valid values
            string req = serviceUrl;
            // The stored URL holds @WLOperatorID, @OrderID and @PrintUser placeholders, which are
            // filled in with the constructor values and the order id.
            req = req.Replace("@WLOperatorID", wlOperator);
            req = req.Replace("@OrderID", orderID);
            req = req.Replace("@PrintUser", userLogin);
            bool ret = true;

            // One request per label, and the loop does not stop on failure: with quantity 3 and
            // the second call failing, all three are sent and false is returned. A quantity of 0
            // sends nothing and returns true.
            for (int i = 0; i < quantity; i++)
                ret &= MakeRequest(req);

            return ret;
        }

        public bool CancelPackageLabel(string packageNumber)
        {
            // The query string is dropped and the path segment is swapped, so
            // ".../PrintParcelLabel?a=1" becomes
            // ".../CancelPackageLabel?packageNumber=...&userName=...".
            string cancelRequest = serviceUrl.Split('?')[0].Replace("PrintParcelLabel", "CancelPackageLabel");
            cancelRequest += "?packageNumber=" + packageNumber + "&userName=" + userLogin;

            return MakeRequest(cancelRequest);
        }

        private bool MakeRequest(string request)
        {
            try
            {
                HttpWebRequest printerRequest = (HttpWebRequest)WebRequest.Create(request);
                // Both timeouts are in milliseconds, so 120000 is two minutes.
                printerRequest.Timeout = 120000;
                printerRequest.KeepAlive = false;
                printerRequest.ReadWriteTimeout = 120000;

                // Only getting a response counts as success; the body is never read, and the
                // response is closed to free the connection.
                WebResponse response = (HttpWebResponse)printerRequest.GetResponse();
                response.Close();
                return true;

            }
            catch (WebException ex)
            {
                jalvoTra.Logger.Log.Warning(ex, "Could not connect to parcel service when trying to print label!");
                RadMessageBox.Show("The parcel computer is most likely turned off. Please contact the warehouse department to turn on the computer." +
                    "\nIf this problem persists, please contact your system administrator.", "Parcel printer", MessageBoxButtons.OK, RadMessageIcon.Info);
                return false;
            }
            catch (Exception ex)
            {
                Helper.ShowException(ex);
                return false;
            }
        }
    }

    public class RemoteActions : MarshalByRefObject, RemoteControl.IRemoteActions
    {
        public void HandleRequests(IEnumerable<RemoteControl.RemoteCommand> commands)
        {
            if ((commands != null) && (commands.Any()))
            {
                Common.Setup();
                int count = 10;

                foreach (var c in commands)
                {
                    // The count starts at 10, so the first ten commands run and the eleventh ends
                    // the method.
                    if (--count < 0)
                        return;

                    try
                    {
                        // Unknown command types are ignored, and an exception ends only its own
                        // command, so the rest still run.
                        switch (c.Type)
                        {
                            case RemoteControl.RemoteCommandType.Task:
                                Common.OpenTask(c.Value);
                                break;
                            case RemoteControl.RemoteCommandType.Order:
                                Common.OpenOrder(c.Value);
                                break;
                            case RemoteControl.RemoteCommandType.Lead:
                                Common.OpenLead(c.Value);
                                break;
                        }
                    }
                    catch { }
                }
            }
        }
    }
}
