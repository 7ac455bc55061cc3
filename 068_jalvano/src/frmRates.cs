/*
 * Looks up rates for the main window's search text on each refresh and binds the first returned
 * table to the grid. An empty search leaves the grid unchanged.
 */
using System;
using Telerik.WinControls.UI;
using jalvoTra;

namespace jalvano
{
    class frmRates : frmStatisticsBase
    {
        public override void OnRefresh(ipoRefreshReason reason)
        {
            RefreshData();    
        }

        private void RefreshData()
        {
            if (String.IsNullOrEmpty(RadMain.Instance.SearchText))
                return;
            else
            {
                var ds = webservice.getRates2(RadMain.Instance.SearchText, dataBase);
                Grid.DataSource = ds.Tables[0].DefaultView;
                // This assumes the returned table always has a "SalesRate" column.
                Grid.Columns["SalesRate"].TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
                BestFitColumns(Grid);                
            }
        }       
    }
}
