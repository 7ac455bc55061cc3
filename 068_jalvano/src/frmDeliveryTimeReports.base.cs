/*
 * Gives statistics report forms a shared base with a grid-backed table editor, a statistics client
 * resolved from the dependency container, and ribbon filter element fields for subclasses to fill.
 * At runtime only, the constructor also creates the SOAP service client and picks the first login
 * database. The helpers check plausible dates, format second counts as clock text, and show or
 * hide grid columns by name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using jalvoTra;
using jalvano.vStatistics;
using System.Linq;
using ApiClients.StatisticsAPI;
using Autofac;

namespace jalvano
{
    internal class frmStatisticsBase : frmRadTableEdit
    {
        internal readonly ICDRMobileClient client;
        public string Role;
        public DataSet dsCDR, dsIPManager;
        public string passWeb = "<WEB_SERVICE_PASSWORD>";
        [Obsolete]
        public Service1SoapClient webservice = null;
        public List<string> lstSearch = new List<string>();
        public bool isSearchList = false;
        public bool isDate = true;
        public string dataBase = string.Empty;
        public string Mobile = "";
        public string Service = "";

        public string btnDateName = "from-to-datetime";
        public Telerik.WinControls.UI.RadDropDownListElement rDrpCDRReports = null;
        public elbeLix.RadAdvanceDateTimeElement btnDateTime = null;

        public Telerik.WinControls.UI.RadDateTimePickerElement dtFrom1 = null,
        dtTo1 = null;

        public Telerik.WinControls.UI.RadToggleButtonElement togBtnAnswered, togBtnMap, togBtnShowPrice;
        public Telerik.WinControls.UI.GridViewTemplate cTemp = null;
        public Telerik.WinControls.UI.RadDropDownListElement rDrpQueues = null,
                                                            rDrpQueueReports = null;
        public Telerik.WinControls.UI.RadSpinElement rSpinQueueServiceLevel = null;
        public Telerik.WinControls.UI.RadGridView Grid = null;
        protected bool IsRibbonButtonsCreated = false;

        public frmStatisticsBase()
        {
            // The client comes from the application-wide Autofac container, so that container must
            // already be built before any derived form is created.
            client = Autofac.ResolutionExtensions.Resolve<ICDRMobileClient>(IOC.diContainer);

            radTableEdit1.AutoRefreshOnLoad = false;
            this.radTableEdit1.AllowFullRowCopy = true;
            Grid = radTableEdit1.RadGridView1;

            // The designer runs this constructor too, so the SOAP client and the login-database
            // lookup are skipped outside Runtime usage mode.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                webservice = new Service1SoapClient();
                dataBase = Helper.loginResult.Databases[0];
            }
        }

        /// <summary>
        /// Evaluated on every read, so it reflects the current employee's ShowNumber permission
        /// without caching.
        /// </summary>
        public bool showNumber
        {
            get
            {
                return Helper.ValidateEmployeeFunction(EmployeeFunctions.ShowNumber);
            }
        }

        /// <summary>
        /// True when the year's decimal text begins with "20": 2023 passes, 1999 does not.
        /// </summary>
        public bool IsTrueDate(DateTime date)
        {

            var result = date.Year.ToString().StartsWith("20");
            return result;
        }

        public bool IsTrueDate(DateTime? date)
        {
            if (!date.HasValue)
            {
                return false;
            }
            return IsTrueDate(date.Value);
        }

        /// <summary>
        /// Splits the seconds into whole hours, leftover minutes and seconds, each padded to two
        /// digits: 3725 gives 1 h, 62 − 60 = 2 min, 5 s, so "01:02:05". Hours of 100 or more keep
        /// all their digits, so 360000 gives "100:00:00".
        /// </summary>
        public string TimeString(long Seconds)
        {
            long sec = Seconds;
            long hor = Convert.ToInt32(sec / 3600);
            long min = (Convert.ToInt32(sec / 60) - (hor * 60));
            sec = (Convert.ToInt32(sec % 60));
            if (sec == 60)
            {
                min = min + 1;
                sec = 0;
            }
            if (min == 60)
            {
                min = 0;
                hor = hor + 1;
            }
            string timeString = string.Format("{0:00}", hor) + ":" + string.Format("{0:00}", min) + ":" + string.Format("{0:00}", sec);
            return timeString;
        }

        public void HideColumn(string name)
        {
            // Removing the column from the column chooser as well keeps users from showing it
            // again themselves; ShowColumn undoes both settings.
            Grid.Columns[name].VisibleInColumnChooser = false;
            Grid.Columns[name].IsVisible = false;
        }

        public void ShowColumn(string name)
        {
            Grid.Columns[name].VisibleInColumnChooser = true;
            Grid.Columns[name].IsVisible = true;
        }
    }
}
