// Stand-in for DevExpress.XtraTreeList.Columns.TreeListColumn (DevExpress WinForms): a column of a
// TreeList; the visible columns' values make up a node's text.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
    }

    public class TreeListColumn
    {
        private int visibleIndex = -1;

        public string Name { get; set; }
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public bool Visible { get; set; }

        /// <summary>Position among the shown columns; setting 0 or more shows the column.</summary>
        public int VisibleIndex
        {
            get => visibleIndex;
            set
            {
                visibleIndex = value;
                Visible = value >= 0;
            }
        }

        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        /// <summary>Sibling nodes are kept in this order of the column's values.</summary>
        public SortOrder SortOrder { get; set; } = SortOrder.None;
        public SummaryItemType SummaryFooter { get; set; } = SummaryItemType.None;
        /// <summary>Format of the footer summary ("{0}" is the result).</summary>
        public string SummaryFooterStrFormat { get; set; }
    }

    public class TreeListColumnCollection : List<TreeListColumn>
    {
        internal System.Action Changed;

        public void AddRange(TreeListColumn[] columns)
        {
            base.AddRange(columns);
            Changed?.Invoke();
        }

        public TreeListColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
    }
}
