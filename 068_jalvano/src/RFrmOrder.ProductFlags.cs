/*
 * Declares resource type numbers for orders and static caches of per-product flags whose element
 * types match what DataRetrival returns. The fields are static, so every RFrmOrder instance sees
 * the same contents.
 */
using jalvoTra;
using System.Collections.Generic;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using elbeLix;

namespace jalvano
{
    public partial class RFrmOrder : mdiChild
    {
        /// <summary>
        /// Members carry explicit numbers, so reordering them leaves their values unchanged.
        /// </summary>
        public enum EnumResources
        {
            Installation = 1,
            MobilePorting = 2,
            Adsl = 3,
            PortingDate = 4,
            SalesMeeting = 5,
            FiberInstallation = 91
        }

        /// <summary>
        /// Readonly fixes only the reference: the set's contents can still change. The other fields
        /// lack readonly, so they can be replaced outright.
        /// </summary>
        private static readonly HashSet<int> FinancialProducts = new HashSet<int>();

        private static HashSet<int> ProductIdsWithAllowQuantityDecimal = new HashSet<int>();
        private static List<KeyValuePair<int, bool>> ProductIdsWithEditPriceFlag = new List<KeyValuePair<int, bool>>();
        private static List<KeyValuePair<int, bool>> ProductIdsWithEditMonthlyFeeFlag = new List<KeyValuePair<int, bool>>();
        private static List<KeyValuePair<int, bool>> ProductIdsWithDenyDiscountOnPriceFlag = new List<KeyValuePair<int, bool>>();
        private static List<KeyValuePair<int, bool>> ProductIdsWithDenyDiscountOnMonthlyFeeFlag = new List<KeyValuePair<int, bool>>();
        private static List<KeyValuePair<int, bool>> StockItemProductIdsWithIsCreateFinancialsFlag = new List<KeyValuePair<int, bool>>();
    }
}
