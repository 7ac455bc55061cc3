/*
 * Carries one editable table and, through ChildTableEditData, a chain of child tables, with combo
 * definitions, column formatting, combo lookup sources and the SQL behind each level. The
 * DataTable and DataSet fields are kept in memory only. Compress turns them into the byte fields
 * at every level and serializes the whole chain with protobuf, and Decompress rebuilds them. Most
 * other methods walk the chain from this node to the last child, to build a related DataSet, swap
 * in fresh tables, compare data or fill combo text columns. Methods that read DataSource assume it
 * is set at every level they visit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using WebOrderDB;
using ProtoBuf;
using WebOrderModel;
using System.Collections;

namespace WebOrderModel
{
    [ProtoContract]
    public class MyTableEditData
    {
        [ProtoMember(1)]
        public MyjalvoTraCombo[] Combos;
        [ProtoMember(2)]
        public MyjalvoTraColumnFormatting[] ColumnFormattings;
        [ProtoMember(3)]
        public byte[] ComboSourcesBytes;
        [ProtoMember(4)]
        public byte[] DataSourceBytes;
        [ProtoMember(5)]
        public byte[] DataTypesBytes;
        [ProtoMember(6)]
        public string SQL;
        /// <summary>
        /// Serialized as member 7, so one protobuf message holds the entire parent-to-child chain.
        /// </summary>
        [ProtoMember(7)]
        public MyTableEditData ChildTableEditData;
        [ProtoMember(8)]
        public string ChildColumnName;
        [ProtoMember(9)]
        public string ParentColumnName;

        /// <summary>
        /// These four fields have no ProtoMember attribute and are not serialized; Compress and
        /// Decompress carry the tables through the byte fields above, and MyParent is not restored
        /// by Decompress.
        /// </summary>
        public DataTable DataTypes;
        public DataTable DataSource;
        public DataSet ComboSources;
        public MyTableEditData MyParent;
        public int ProgramId { get; set; }
        public static string ActionRibbonERPIdColumn = "ActionRibbonERPId";

        /// <summary>
        /// Guards AddNullRowsToCombos. It is not serialized, so it is false again after Decompress.
        /// </summary>
        public bool isComboNullValuesAdded = false;

        /// <summary>
        /// Fills the byte fields on every level before serializing, because protobuf only writes
        /// the ProtoMember fields. The resulting protobuf bytes are then passed through
        /// HelperWeb.Compress.
        /// </summary>
        public byte[] Compress()
        {
            using (var stream = new MemoryStream())
            {
                var temp = this;
                while (temp != null)
                {
                    temp.ComboSourcesBytes = HelperWeb.ToByteArray(temp.ComboSources);
                    temp.DataTypesBytes = HelperWeb.ToByteArray(temp.DataTypes);
                    temp.DataSourceBytes = HelperWeb.ToByteArray(temp.DataSource);
                    temp = temp.ChildTableEditData;
                }
                Serializer.Serialize<MyTableEditData>(stream, this);
                return HelperWeb.Compress(stream.ToArray());
            }
        }

        /// <summary>
        /// Reverses Compress. Each level's tables are rebuilt only where the matching byte field is
        /// present. precreatedCombos is keyed by lower-case SQL name: a combo whose SQLName is
        /// "Customers" matches the key "customers", and its callback receives the combo table named
        /// after the combo's ColumnName.
        /// </summary>
        public static MyTableEditData Decompress(byte[] mydata, Dictionary<string, Action<DataTable>> precreatedCombos = null)
        {
            mydata = HelperWeb.Decompress(mydata);
            MyTableEditData result = null;

            using (var stream = new MemoryStream(mydata))
            {
                result = Serializer.Deserialize<MyTableEditData>(stream);
            }

            MyTableEditData temp = result;
            while (temp != null)
            {
                if (temp.DataTypesBytes != null)
                    temp.DataTypes = HelperWeb.DataTableFromBytes(temp.DataTypesBytes);
                if (temp.DataSourceBytes != null)
                    temp.DataSource = HelperWeb.DataTableFromBytes(temp.DataSourceBytes);
                if (temp.ComboSourcesBytes != null)
                {
                    temp.ComboSources = HelperWeb.DatasetFromBytes(temp.ComboSourcesBytes);

                    if (precreatedCombos != null && temp.Combos != null)
                        foreach (var combo in temp.Combos)
                        {
                            if (precreatedCombos.ContainsKey(combo.SQLName.ToLower()))
                            {
                                precreatedCombos[combo.SQLName.ToLower()].Invoke(temp.ComboSources.Tables[combo.ColumnName]);
                            }
                        }
                }

                temp = temp.ChildTableEditData;
            }

            return result;
        }


        /// <summary>
        /// Compares table names case-insensitively, so "Orders" matches "orders". Returns the first
        /// matching level from here down, or null when none matches.
        /// </summary>
        public MyTableEditData GetTableEditFromTableName(string table)
        {
            MyTableEditData result = this;
            while (result != null)
            {
                if (String.Compare(result.DataSource.TableName, table, true) == 0)
                    return result;
                result = result.ChildTableEditData;
            }
            return null;
        }

        /// <summary>
        /// Reads only this level's DataTypes, whose rows must have "data_type" and "column_name"
        /// columns. Results are produced lazily as the caller enumerates.
        /// </summary>
        public IEnumerable<string> GetVarBinaryColumns()
        {
            foreach (DataRow row in DataTypes.Rows)
                if (row["data_type"].ToString().ToLower().Equals("varbinary"))
                    yield return row["column_name"].ToString();
        }

        /// <summary>
        /// Case-insensitive check against this level's DataTypes column names only; child levels
        /// are not searched.
        /// </summary>
        public bool ContainsColumn(string column)
        {
            column = column.ToLower();
            foreach (DataRow row in DataTypes.Rows)
                if (row["column_name"].ToString().ToLower().Equals(column))
                    return true;
            return false;
        }

        /// <summary>
        /// For every level and every combo whose ID column is present, fills a string text column
        /// with the lookup text for each non-null ID. Returns true when at least one ID found no
        /// text.
        /// </summary>
        public bool ConvertIdsToText()
        {
            bool result = false;
            var temp = this;
            while (temp != null)
            {
                var table = temp.DataSource;
                if (temp.Combos != null)
                    foreach (var combo in temp.Combos)
                    {
                        if (table.Columns.Contains(combo.ColumnName))
                        {
                            if (!table.Columns.Contains(combo.ComboTextColumn))
                            {
                                // The text column takes the ID column's ordinal, which puts it
                                // just before the ID: if the ID sits at ordinal 2, the text column
                                // goes to 2 and the ID moves to 3.
                                table.Columns.Add(combo.ComboTextColumn, typeof(string)).SetOrdinal(table.Columns[combo.ColumnName].Ordinal);
                            }
                            var dictionary = combo.GetLookupDictionary(temp);
                            if (dictionary == null)
                                continue;

                            foreach (DataRow row in table.Rows)
                            {
                                if (!row.IsNull(combo.ColumnName))
                                {
                                    string key = row[combo.ColumnName].ToString();
                                    // Scans the lookup entries one by one for each row. When
                                    // nothing matches, the default pair has a null Value and the
                                    // row falls into the else branch.
                                    var item = dictionary.FirstOrDefault(c => HelperWeb.IsEquals(c.Key, key));
                                    if (!String.IsNullOrWhiteSpace(item.Value))
                                    {
                                        // Setting the text marks an Unchanged row as Modified;
                                        // accepting changes again keeps display-only text from
                                        // looking like a user edit. Rows that were already Added
                                        // or Modified keep their state.
                                        var origRowState = row.RowState;
                                        row[combo.ComboTextColumn] = item.Value;
                                        if (origRowState == DataRowState.Unchanged)
                                            row.AcceptChanges();
                                    }
                                    else
                                        result = true;
                                }
                            }
                        }
                    }
                temp = temp.ChildTableEditData;
            }

            return result;
        }

        /// <summary>
        /// One name per level, parent first.
        /// </summary>
        public string[] GetTableNames()
        {
            List<string> result = new List<string>();
            var temp = this;
            while (temp != null)
            {
                result.Add(temp.DataSource.TableName);
                temp = temp.ChildTableEditData;
            }
            return result.ToArray();
        }

        /// <summary>
        /// One SQL string per level, in the same parent-first order as GetTableNames.
        /// </summary>
        public string[] GetSQLs()
        {
            List<string> result = new List<string>();
            var temp = this;
            while (temp != null)
            {
                result.Add(temp.SQL);
                temp = temp.ChildTableEditData;
            }
            return result.ToArray();
        }

        /// <summary>
        /// Returns false and changes nothing when every table matches. Otherwise each level takes
        /// the table of the same name from dataSet, after receiving the old table's column
        /// defaults.
        /// </summary>
        public bool SetDataset(DataSet dataSet)
        {
            if (IsDifferentDataset(dataSet))
            {
                MyTableEditData temp = this;
                while (temp != null)
                {
                    CopyDefaultValues(dataSet.Tables[temp.DataSource.TableName], temp.DataSource);
                    temp.DataSource = dataSet.Tables[temp.DataSource.TableName];
                    temp = temp.ChildTableEditData;
                }
                // Relations go first so the tables can be removed. Emptying dataSet detaches the
                // tables, so GetDataset can later add them to a new DataSet.
                dataSet.Relations.Clear();
                dataSet.Tables.Clear();

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Copies each column default to the same-named column in destination. Does nothing when
        /// either table is null, for example when dataSet has no table by that name.
        /// </summary>
        private void CopyDefaultValues(DataTable destination, DataTable source)
        {
            if (destination != null && source != null)
            {
                foreach (DataColumn clm in source.Columns)
                {
                    if (clm.DefaultValue != null)
                    {
                        if (destination.Columns.Contains(clm.ColumnName))
                        {
                            destination.Columns[clm.ColumnName].DefaultValue = clm.DefaultValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up each level's table in dataSet by name. Returns true at the first level that
        /// HelperWeb.CompareDataTables reports as different.
        /// </summary>
        public bool IsDifferentDataset(DataSet dataSet)
        {
            MyTableEditData temp = this;
            while (temp != null)
            {
                if (!HelperWeb.CompareDataTables(dataSet.Tables[temp.DataSource.TableName], temp.DataSource))
                    return true;

                temp = temp.ChildTableEditData;
            }

            return false;
        }

        /// <summary>
        /// Adds each level's DataSource to a new DataSet and relates it to the level above. A
        /// DataTable can belong to only one DataSet at a time, so the tables must not already sit
        /// in another set.
        /// </summary>
        public DataSet GetDataset()
        {
            DataSet result = new DataSet();
            MyTableEditData parent = null, child = this;
            // The relations added below create key constraints by default. Turning enforcement off
            // keeps existing rows from being checked against them.
            result.EnforceConstraints = false;
            while (child != null)
            {
                result.Tables.Add(child.DataSource);

                if (parent != null)
                {
                    // The column names are read from the parent level. They name the parent key
                    // column and the child's foreign key column.
                    if (!String.IsNullOrWhiteSpace(parent.ParentColumnName)
                        && !String.IsNullOrWhiteSpace(parent.ChildColumnName))
                    {
                        child.RelationName = result.Relations.Add(parent.DataSource.Columns[parent.ParentColumnName], child.DataSource.Columns[parent.ChildColumnName]).RelationName;
                    }
                    else
                    {
                        // Fallback convention: drop the last character of the parent table name
                        // and add "Id". For parent "Orders", child column "OrderId" is related to
                        // the parent's "Id".
                        string tableName = parent.DataSource.TableName.Substring(0, parent.DataSource.TableName.Length - 1);
                        child.RelationName = result.Relations.Add(parent.DataSource.Columns["Id"], child.DataSource.Columns[tableName + "Id"]).RelationName;
                    }
                }
                parent = child;
                child = child.ChildTableEditData;
            }
            return result;
        }

        /// <summary>
        /// Uses the same naming convention as GetDataset's fallback: parent "Orders" gives
        /// "OrderId". Returns null at the top level or whenever MyParent is unset.
        /// </summary>
        public string ForeignKey
        {
            get
            {
                if (MyParent == null)
                    return null;
                else
                    return MyParent.DataSource.TableName.Substring(0, MyParent.DataSource.TableName.Length - 1) + "Id";
            }
        }

        /// <summary>
        /// Set only by GetDataset, on child levels; it stays null on the top level.
        /// </summary>
        public string RelationName
        {
            get;
            private set;
        }

        /// <summary>
        /// Inserts one blank row at position 0 of each nullable combo's source table, on every
        /// level. The flag is set only on this object, so calling it again here does nothing, but
        /// calling it on a child level adds more rows.
        /// </summary>
        public void AddNullRowsToCombos()
        {
            if (isComboNullValuesAdded == true) return;

            isComboNullValuesAdded = true;

            var temp = this;
            while (temp != null)
            {
                if (temp.Combos != null)
                    foreach (var combo in temp.Combos)
                    {
                        if (combo.AllowNull.HasValue && combo.AllowNull.Value)
                        {
                            temp.ComboSources.Tables[combo.ColumnName].Rows.InsertAt(
                                temp.ComboSources.Tables[combo.ColumnName].NewRow(), 0);
                        }
                    }
                temp = temp.ChildTableEditData;
            }
        }


        /// <summary>
        /// Walks both chains in step. Returns true if the other chain runs out first or any pair of
        /// DataSource tables differs. Extra levels in the other chain are not compared.
        /// </summary>
        public bool IsDifferent(MyTableEditData temp)
        {
            var source = this;
            while (source != null)
            {
                if (temp == null)
                    return true;
                if (!HelperWeb.CompareDataTables(temp.DataSource, source.DataSource))
                    return true;
                source = source.ChildTableEditData;
                temp = temp.ChildTableEditData;
            }
            return false;
        }

        /// <summary>
        /// The new object shares the same Combos array and ComboSources DataSet with this one.
        /// Every other field keeps its default.
        /// </summary>
        public MyTableEditData Clone()
        {
            MyTableEditData result = new MyTableEditData();
            result.Combos = this.Combos;
            result.ComboSources = this.ComboSources;
            return result;
        }
    }
}
