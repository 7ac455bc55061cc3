using Telerik.WinControls.UI;

namespace jalvoTra
{
    public static partial class Helper
    {
        /// <summary>
        /// Turns the grid's column into a button column that shows the cell's value as its text
        /// (the grid's CommandCellClick then fires for it). A field the grid lacks gets a new column.
        /// </summary>
        public static GridViewCommandColumn ConvertoButton(RadGridView grid, string fieldName)
        {
            var column = new GridViewCommandColumn(fieldName, fieldName);
            if (grid.MasterTemplate.Columns.Contains(fieldName))
                ReplaceColumnWithThis(grid.MasterTemplate, fieldName, column);
            else
                grid.MasterTemplate.Columns.Add(column);
            return column;
        }
    }
}
