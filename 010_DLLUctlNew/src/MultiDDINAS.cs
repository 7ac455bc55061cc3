/*
 * A user control with a dropdown of rows and a button that is enabled whenever an item is
 * selected. Add appends a row both as a dropdown item and to a private list exposed by GetRows.
 * DataSource instead binds a whole DataTable and keeps it for GetSelectedRow's lookup by ID. Each
 * public Remove overload builds a matching query and passes it to the private Remove, which
 * deletes every match from the dropdown only.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using Telerik.WinControls.UI.Data;
using Telerik.WinControls.UI;

namespace DLLUctlNew
{
    public partial class MultiDDINAS : UserControl
    {
        private List<DataRow> Rows = new List<DataRow>();

        public PBXComponentNAS ParentContainer;

        public MultiDDINAS()
        {
            InitializeComponent();
            // Assigning through the property runs its setter, which detaches and then reattaches
            // the handler InitializeComponent attached, leaving one subscription.
            ComboBox = _ComboBox;
            ISoLateButton = _ISoLateButton;
            // Overrides the designer's names so lookups by name see "ComboBox" and
            // "ISoLateButton".
            _ComboBox.Name = "ComboBox";
            _ISoLateButton.Name = "ISoLateButton";
        }

        private RadListDataItem rli = null;
        public RadListDataItem Add( DataRow Row )
        {
            // Adds an empty-text entry when Items.Contains reports none; on the first call it is
            // added before every row item.
            if ( !ComboBox.Items.Contains( "" ) )
                ComboBox.Items.Add( "" );
            
            Rows.Add( Row );
            
            rli = new RadListDataItem();
            // The row needs a DDI column or the indexer throws; a DBNull value becomes empty text.
            rli.Text = Row["DDI"].ToString();
            // Keeps the row itself as the value so Remove(DataRow) can find this item.
            rli.Value = Row;
            ComboBox.Items.Add( rli );
            
            return rli;
        }

        private DataTable DtTable;

        public void DataSource( DataTable Tbl )
        {
            // Bound items display the DDI column and take the ID column as their value.
            ComboBox.DisplayMember = "DDI";
            ComboBox.ValueMember = "ID";
            ComboBox.DataSource = Tbl;
            DtTable = Tbl;
        }

        public bool Remove( string Text )
        {
            // Treats null and empty text alike, so Remove(null) matches the blank entry Add
            // inserts.
            var tmpArray = from p in ComboBox.Items where ( p.Text??"" ) == ( Text??"" ) select p;
            return Remove( tmpArray );
        }

        public bool Remove( DataRow Value )
        {
            // DataRow uses reference equality, so only the same row instance matches.
            var tmpArray = from p in ComboBox.Items where object.Equals( p.Value, Value ) select p;
            return Remove( tmpArray );
        }

        public bool Remove( RadListDataItem DataItem )
        {
            var tmpArray = from p in ComboBox.Items where p == DataItem select p;
            return Remove( tmpArray );
        }

        public RadListDataItem SelectedItem()
        {
            return ComboBox.SelectedItem;
        }

        public DataRow GetSelectedRow( int RowID )
        {
            // Builds a filter such as "ID = 12". This requires a prior DataSource call, and it
            // throws when no row carries that ID.
            DataRow[] tmpRow = DtTable.Select( "ID = " + RowID );
            return tmpRow[0];
        }

        /// <summary>
        /// Returns true when at least one item matched; every matching item is removed.
        /// </summary>
        private bool Remove( IEnumerable<RadListDataItem> RadListDataItemsList )
        {
            bool tmpRemove = false;
            // Copied to a list first, since removing items while the query still enumerates
            // ComboBox.Items would modify the collection mid-iteration.
            RadListDataItemsList = RadListDataItemsList.ToList();
            if ( RadListDataItemsList.Count() > 0 )
            {
                for ( int i = 0, loopTo = RadListDataItemsList.Count()-1; i <= loopTo; i++ )
                    ComboBox.Items.Remove( RadListDataItemsList.ElementAtOrDefault( i ) );
                
                tmpRemove = true;
            }
            
            return tmpRemove;
        }

        public List<DataRow> GetRows()
        {
            // Returns the live list, not a copy; changes made by callers affect it.
            return Rows;
        }

        private void ComboBox_SelectedIndexChanged( object sender, PositionChangedEventArgs e )
        {
            // SelectedIndex is -1 with no selection, which disables the button.
            ISoLateButton.Enabled = ComboBox.SelectedIndex >= 0;
        }
    }
}
