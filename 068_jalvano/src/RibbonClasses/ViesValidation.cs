/*
 * Starts VAT number validation and import on a backend web API through two ribbon commands. The
 * constructor builds a Basic authorization header once from the WCF user's name and password,
 * encoded as ISO-8859-1 bytes and then Base64. Every request uses a fresh HttpClient that carries
 * this header. Import posts the lines as a JSON array, refreshes and then runs validation. Command
 * buttons are hidden while a request runs and shown again afterwards, and failures are reported
 * through Helper.ShowException.
 */
using jalvoTra;
using jalvoTra.RibbonClasses;
using BackendService.WCF.DataService.Contracts;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using WebOrderModel;
using Task = System.Threading.Tasks.Task;

namespace jalvano.RibbonClasses
{
    public class ViesValidation : RibbonClass
    {
        private AuthenticationHeaderValue authHeader = null;
        /// <summary>
        /// Method names are appended to this base, giving for example
        /// ".../api/VIESValidation/v1/ValidateVatNumbers".
        /// </summary>
        private string endpoint = Helper.ApiProdURL + "/api/VIESValidation/v1/";

        public ViesValidation()
        {
            IUser usr = new WCFUser();
            authHeader = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(usr.Username + ":" + usr.Password)));
        }

        /// <summary>
        /// This handler is async void, so the ribbon cannot await it. Both called methods catch
        /// request failures themselves.
        /// </summary>
        public async override void OnCommand(MyjalvoTraRibbon command)
        {
            string commandName = command.Command.Trim();
            switch (commandName)
            {
                case "ValidateVatNumbers":
                    await ValidateVatNumbers();
                    break;
                case "ImportVatNumbers":
                    await ImportVatNumbersAsync();
                    break;
            }
        }

        /// <summary>
        /// Posts with an empty body and refreshes on success. The finally block shows the Validate
        /// button again whether the request succeeded or failed.
        /// </summary>
        protected virtual async Task ValidateVatNumbers()
        {
            try
            {
                using (var client = GetClient())
                {
                    SetCommandVisibility("ValidateVatNumbers", false);
                    // An error status is raised as an exception and reaches the error handler.
                    (await client.PostAsync(endpoint + "ValidateVatNumbers", null)).EnsureSuccessStatusCode();
                    OnRefresh();
                }
            }
            catch(Exception ex)
            {
                Helper.ShowException(ex);
            }
            finally
            {
                SetCommandVisibility("ValidateVatNumbers", true);
            }
        }

        protected virtual async Task ImportVatNumbersAsync()
        {
            var importDialog = new frmImportVatNumbers();
            var result = importDialog.ShowDialog(RadMain.Instance);
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                var importLines = importDialog.GetLines();
                // An empty or missing line list sends no request.
                if (importLines != null && importLines.Count() > 0)
                {
                    await ImportVatNumbers(importLines, importDialog.RemoveEntitiesNotInList);
                }
            }
        }

        protected virtual async Task ImportVatNumbers(List<string> importLines, bool removeEntitiesNotInList = false)
        {
            try
            {
                using (var client = GetClient())
                {
                    // The dialog's RemoveEntitiesNotInList choice picks between the SetVatNumbers
                    // and AddVatNumbers endpoints.
                    string method = removeEntitiesNotInList ? "SetVatNumbers" : "AddVatNumbers";

                    string jsonRequest = JsonConvert.SerializeObject(importLines.ToArray());
                    var content = new StringContent(jsonRequest, Encoding.UTF8, "application/json");

                    SetCommandVisibility("ValidateVatNumbers", false);
                    SetCommandVisibility("ImportVatNumbers", false);

                    (await client.PostAsync(endpoint + method, content)).EnsureSuccessStatusCode();

                    OnRefresh();

                    // Validation runs right after the import. Its own finally block makes the
                    // Validate button visible again.
                    await ValidateVatNumbers();
                }
            }
            catch(Exception ex)
            {
                // If the import fails before validation starts, the Validate button would stay
                // hidden, so it is shown again here.
                SetCommandVisibility("ValidateVatNumbers", true);
                Helper.ShowException(ex);
            }
            finally
            {
                SetCommandVisibility("ImportVatNumbers", true);
            }
        }

        /// <summary>
        /// Each call returns a new client that the caller's using block disposes. The shared header
        /// object is attached to it.
        /// </summary>
        protected virtual HttpClient GetClient()
        {
            var client = new HttpClient();
            client.DefaultRequestHeaders.Authorization = authHeader;

            return client;
        }

        public override void OnSelectedRowChanged()
        {
        }
    }
}
