/*
 * Reorders a DataTable's column names for display. The names start in ordinal order, then any
 * column listed for that table in a shared, lazily built map is moved to a fixed index. The map is
 * static, so Initialize builds it once from GetTables and every instance reuses it. Any exception
 * while looking up or moving a column drops all moves and returns plain ordinal order.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace jalvoTra.RadDetailOrder
{
    internal class RadDetailViewOrder
    {
        private class Table
        {
            public Table(string tableName)
            {
                this.TableName = tableName;
                Columns = new List<Column>();
            }
            public string TableName { get; set; }
            public List<Column> Columns { get; set; }
        }

        private class Column
        {
            public Column(string columName, int order)
            {
                this.ColumName = columName;
                SpecialOrder = order;
            }
            public string ColumName { get; set; }
            public int SpecialOrder { get; set; }
        }

        /// <summary>
        /// Keyed by DataTable.TableName; stays null until the first ReOrderColumns call.
        /// </summary>
        private static Dictionary<string, Table> tables;

        public IEnumerable<string> ReOrderColumns(DataTable table)
        {
            var columns = table.Columns.Cast<DataColumn>()
                .OrderBy(x => x.Ordinal)
                .Select(x => x.ColumnName).ToList();
            try
            {
                Initialize();
                if (tables.TryGetValue(table.TableName, out Table tab))
                {
                    // Ascending order places lower targets first, so a later insert at a higher
                    // index lands exactly there. Example: with 14 columns, Closed moves to index
                    // 12. With only 12 columns, removing it leaves 11 entries, Insert(12) throws,
                    // and the catch restores ordinal order.
                    foreach (var c in tab.Columns.OrderBy(x => x.SpecialOrder))
                    {
                        columns.Remove(c.ColumName);
                        columns.Insert(c.SpecialOrder, c.ColumName);
                    }
                }
            }
            catch
            {
                columns = table.Columns.Cast<DataColumn>()
               .OrderBy(x => x.Ordinal)
               .Select(x => x.ColumnName).ToList();
            }
            return columns;
        }

        private object init = new object();

        private void Initialize()
        {
            if (tables == null)
            {
                lock (init)
                {
                    if (tables == null)
                    {
                        tables = GetTables().ToDictionary(x => x.TableName, y => y);
                    }
                }
            }
        }

        private List<Table> GetTables()
        {
            var tables = new List<Table>();
            var t = new Table("MobileNumbers");
            t.Columns.Add(new Column("Closed", 12)); // 12 index
            tables.Add(t);

            var t2 = new Table("Tasks");
            t2.Columns.Add(new Column("DescriptionText", 5)); // 5 index
            tables.Add(t2);
            return tables;
        }
    }
}
