/*
 * Binds a Telerik grid to the cached table-edit data from GroupTaskRepository, turning each
 * configured combo column present in the grid into a combo column and hiding bookkeeping columns.
 * A caller may pass its own DataTable; otherwise the first table of the cached dataset is used.
 */
using jalvoTra;
using System.Linq;
using System.Data;
using WebOrderModel;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace jalvano.OrderTasksGenerators
{
    public  class OrderHelper
    {

        public static void SetDataSource(RadGridView dtg, DataTable dtOrderFlowConditions, DataTable dataSource)
        {
            var TableEditData = GroupTaskRepository.TableEditData;

            // The fallback table is renamed to the definition's table name so it matches the
            // DataMember set below.
            if (dataSource == null)
            {
                dataSource = TableEditData.GetDataset().Tables[0];
                dataSource.TableName = TableEditData.DataSource.TableName;
            }
            TableEditData.AddNullRowsToCombos();
            dtg.DataMember = TableEditData.DataSource.TableName;
            dtg.DataSource = dataSource;

            foreach (MyjalvoTraCombo item in TableEditData.Combos)
            {
                // Trimming changes the shared cached combo objects in place, so later calls see
                // the trimmed names.
                item.ColumnName = item.ColumnName.Trim();
                item.SQLName = item.SQLName.Trim();

                // Combos whose column the grid does not have are skipped.
                if (!dtg.Columns.Contains(item.ColumnName))
                    continue;

                Helper.MakeCombo(dtg, TableEditData.ComboSources.Tables[item.ColumnName], item.ColumnName, item.ValueMember.Trim(), item.DisplayMember.Trim(), "", null);
            }
            
            // Hidden ID and bookkeeping columns plus the shared column list; names missing from
            // the grid are skipped.
            var columns = (new[] { "ID", "WLOperatorID", "DaysForward", "AutoNextStep", "DepartmentID", "CanChange", "AttachFileCount", "NoteCount" }).Concat(Helper.ZALMENIX_COLUMNS);
            foreach (var item in columns)
            {
                if (!dtg.Columns.Contains(item))
                    continue;
                dtg.Columns[item].IsVisible = false;
            }
            // These two are also kept out of the column chooser, so the user cannot show them
            // again from there.
            var columns1 = new[] { "AttachFileCount", "NoteCount" };
            foreach (var item in columns1)
            {
                if (!dtg.Columns.Contains(item))
                    continue;
                dtg.Columns[item].VisibleInColumnChooser = false;
            }

            // Widths are fitted after hiding, so only visible columns count.
            dtg.BestFitColumns(BestFitColumnMode.AllCells);
        }
    }
}
