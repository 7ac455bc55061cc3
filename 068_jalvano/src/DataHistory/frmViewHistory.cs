using System.Windows.Forms;
using jalvoTra;
using jalvano.DataHistory;

namespace jalvano
{
    /// <summary>
    /// Window with the data history of the row selected in a program's grid: the program's table,
    /// narrowed to the selected row id.
    /// </summary>
    public class frmViewHistory : Form
    {
        public frmViewHistory(Rad3Program radProgram)
        {
            int rowId = radProgram.MdiChild?.SelectedRowId ?? -1;
            var view = new ViewHistory(radProgram.program.TableName)
            {
                Dock = DockStyle.Fill,
                TableRowID = rowId > 0 ? rowId : 0,
            };
            if (view.TableRowID != 0)
            {
                view.Filter = " AND d.TableRowID = @TableRowID";
                view.FilterTableRowID = " AND d.TableRowID = @TableRowID";
            }
            Text = view.Text;
            Width = 900;
            Height = 500;
            ShowInTaskbar = false;
            Controls.Add(view);
        }
    }
}
