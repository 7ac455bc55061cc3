/*
 * Loads the rows of a filter combo from an HTTP endpoint named in ComboData.SQLName and turns the
 * JSON into a DataTable. The response can be cached by request URL. The table is then narrowed
 * with ComboData.Filter as a DataTable.Select expression, and it may get a blank first row.
 * GetRequstUrl strips the markers and resolves a leading {setting} prefix from configuration.
 * InsertParameters swaps @-tokens for the current company, operator and user IDs read from Helper.
 * GetDataTable and OnCompanyChanged both run SetDataSource; the company change first clears
 * IsNullRowSet so the blank row can be inserted again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using WebOrderModel;
using Microsoft.Extensions.Configuration;
using Serilog;
using LocalCaching.Interfaces;
using elbeLix;

namespace jalvoTra.RadFilter
{
    public class ApiRadFilterViewItem : RadFilterViewItem
    {
        private readonly HttpClient httpClient;
        private Company company;
        private int wLOperatorID;
        private MyLogin userLogin;
        private IConfiguration configuration;
        private readonly IAPICaching caching;
        /// <summary>
        /// Turned on by GetRequstUrl when SQLName carries the cache marker, and never turned off in
        /// this class.
        /// </summary>
        private bool cache = false;

        public ApiRadFilterViewItem(HttpClient httpClient, IConfiguration configuration, IAPICaching caching)
        {
            this.httpClient = httpClient;
            this.configuration = configuration;
            this.caching = caching;
        }

        protected virtual async Task SetDataSource()
        {
            string filterExpression = InsertParameters(ComboData?.Filter);
            // GetRequstUrl has to run before the cache check below, because it is what sets the
            // cache flag. It also removes the marker from SQLName for good, so later calls still
            // see cache as true.
            string requestUrl = GetRequstUrl();
            string jsonString = null;

            bool cacheFound = false;

            if (cache)
            {
                jsonString = caching.GetCache(requestUrl);
                cacheFound = !string.IsNullOrWhiteSpace(jsonString);
            }

            // A cached entry that is blank counts as a miss. On a failed or null response
            // jsonString stays null, and DataSource keeps whatever it held before.
            if(!cacheFound) { 
                var response = await httpClient.GetAsync(requestUrl);
                if (response != null && response.IsSuccessStatusCode)
                {
                    jsonString = await response.Content.ReadAsStringAsync();
                    if (cache)
                    {
                        caching.AddCache(requestUrl, jsonString);
                    }
                }
            }

            if (!string.IsNullOrEmpty(jsonString))
            {
                DataTable dt = ConvertJsonToDataTable(jsonString, ComboData.ColumnName);
                if (!string.IsNullOrWhiteSpace(filterExpression))
                {
                    DataRow[] filteredRows = dt.Select(filterExpression);
                    // CopyToDataTable throws on an empty row array, so a filter that matches
                    // nothing uses Clone instead: same columns, zero rows.
                    dt = filteredRows.Length > 0 ? filteredRows.CopyToDataTable() : dt.Clone();
                }

                DataSource = dt;

                // The blank row goes in at index 0 only while IsNullRowSet is false. Once it is
                // set, later reloads build a new table without the row until OnCompanyChanged
                // resets the flag.
                if (ComboData.AllowNull.HasValue && ComboData.AllowNull.Value && !ComboData.IsNullRowSet && DataSource != null)
                {
                    ComboData.IsNullRowSet = true;
                    DataSource.Rows.InsertAt(DataSource.NewRow(), 0);
                }


            }
        }
        protected virtual string GetRequstUrl()
        {
            if(ComboData.SQLName.Contains("<cache>"))
            {
                cache = true;
                ComboData.SQLName = ComboData.SQLName.Replace("<cache>", "");
            }    
            string requestPath = InsertParameters(ComboData.SQLName.Replace("<api>", ""));
            
            // Example: "{Base}/items?c=@company" with company 5 and configuration value "V" gives
            // setting "Base", then path "/items?c=5", then "V/items?c=5". With no configured
            // value, only the braces part is removed.
            if (!string.IsNullOrWhiteSpace(requestPath) && requestPath.StartsWith("{"))
            {
                int pos = requestPath.IndexOf("}");
                string setting = requestPath.Substring(1, pos - 1);
                string value = configuration[setting];

                requestPath = requestPath.Replace("{"+setting+"}", "").Trim();
                if (!string.IsNullOrWhiteSpace(value))
                {
                    requestPath = value + requestPath;
                }
            }
            return requestPath;
        }

        protected virtual void SetParameters()
        {
            company = Helper.company;
            wLOperatorID = Helper.WLOperatorID;
            userLogin = Helper.loginResult.UserLogin;
        }

        protected virtual string InsertParameters(string text)
        {
            // Text without "@" skips SetParameters, so Helper is not read. Null text returns null.
            if (!string.IsNullOrWhiteSpace(text) && text.Contains("@"))
            {
                SetParameters();

                // The longer tokens must be replaced first. Replacing "@company" before
                // "@logincompany" would leave "@login5"; the same holds for "@user" and
                // "@userlogin".
                text = text.Replace("@logincompany", company.Id.ToString());
                text = text.Replace("@company", company.Id.ToString());

                text = text.Replace("@wloperator", wLOperatorID.ToString());

                text = text.Replace("@userlogin", userLogin.ID.ToString());
                text = text.Replace("@user", userLogin.ID.ToString());
            }
            return text?.Trim();
        }

        public async Task<DataTable> GetDataTable()
        {
            await SetDataSource();
            return DataSource;
        }

        public override List<object> GetCheckedValues()
        {
            return GetRawValues();
        }

        /// <summary>
        /// This is async void, so an exception would not reach the caller. It is caught and logged
        /// here instead.
        /// </summary>
        public override async void OnCompanyChanged(MyjalvoTraSystem program)
        {
            ComboData.IsNullRowSet = false;
            try
            {
                await SetDataSource();
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Could not reload the filter data after the company changed.");
            }
        }
    }
}
