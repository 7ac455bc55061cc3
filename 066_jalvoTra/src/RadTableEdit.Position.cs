using jalvoTra.Classes;
using Telerik.WinControls.UI;

namespace jalvoTra
{
    public partial class RadTableEdit
    {
        /// <summary>
        /// Keeps the grid's scroll value, current row and open groups before a refresh or a save
        /// (GridScrollPositionRestoration holds them until they are restored).
        /// </summary>
        private void SavePosition()
        {
            GridScrollPositionRestoration.Instance.SavePosition(RadGridView1);
        }

        /// <summary>A hierarchy row can be expanded only when it has child rows.</summary>
        private bool IsExpandable(GridViewRowInfo row)
        {
            return row != null && row.HasChildRows();
        }
    }
}
