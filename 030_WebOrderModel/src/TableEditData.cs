/*
 * Serializable form of an editable table and its chain of child tables. It holds the DataTable and
 * DataSet objects directly rather than as bytes.
 */
using System;

namespace WebOrderModel
{
    [Serializable]
    public class TableEditData
    {
        public WebOrderDB.jalvoTraCombo[] Combos;
        public WebOrderDB.jalvoTraColumnFormatting[] ColumnFormattings;
        public System.Data.DataSet ComboSources;
        public System.Data.DataTable DataSource;
        public System.Data.DataTable DataTypes;
        public string SQL;
        public TableEditData ChildTableEditData;
        public string ChildTableColumn;
        public string ParentTableColumn;
    }
}
