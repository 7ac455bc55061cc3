using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using elbeLix;
using Telerik.WinControls.UI;

namespace jalvoTra
{
    public static partial class Helper
    {
        /// <summary>
        /// Gives the combo a company search drop-down holding the companies the user may choose
        /// (as MdiChild does for a program's company combo).
        /// </summary>
        public static void LoadCompanyCombo(RadCompanyCombo cmb)
        {
            cmb.DropDownControl = new CompanySearchControl
            {
                BorderStyle = BorderStyle.None,
                Companies = companies ?? new List<Company>(),
                customcombo = cmb
            };
        }

        /// <summary>The data rows behind the grid rows; rows not bound to a DataRow are skipped.</summary>
        public static List<DataRow> GetRowsFromGridView(IEnumerable<GridViewRowInfo> rows)
        {
            return rows
                .Select(r => r.DataBoundItem as DataRowView)
                .Where(v => v != null)
                .Select(v => v.Row)
                .ToList();
        }
    }
}
