/*
 * Turns lists of objects into ADO.NET tables by reflection, with one column per public property
 * and one row per item. ToDataSet wraps the table in a new DataSet and hands row building to
 * ConvertToDataRow. ConvertListToDataTable reuses ToDataSet and then detaches the table.
 * ToDataTable builds its own rows, can prefix column names with a form name, and marks filtered
 * columns hidden.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace jalvoTra
{
    static public partial class DataSetExtensions
    {
        static public DataSet ToDataSet<T>(this IList<T> list, string name, bool convertToLocalTimezone = false)
        {
            Type type = typeof(T);
            DataSet ds = new DataSet();
            DataTable dataTable = new DataTable(name);
            ds.Tables.Add(dataTable);


            // A value-type element gets a single column named after its type, e.g. a List<int>
            // yields one int column named "Int32".
            if (type.IsValueType)
            {
                Type typeToHandle = Nullable.GetUnderlyingType(type) ?? type;
                dataTable.Columns.Add(type.Name, typeToHandle);
            }
            else
            {
                foreach (var prop in type.GetProperties())
                {
                    // DataColumn does not accept Nullable<T> as its type, so the underlying type
                    // is used, e.g. int? becomes int.
                    Type typeToHandle = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                    dataTable.Columns.Add(prop.Name, typeToHandle);
                }
            }
            TimeZoneInfo localZone = TimeZoneInfo.FindSystemTimeZoneById("Romance Standard Time");

            foreach (var item in list)
            {
                var dataRow = ConvertToDataRow(item, convertToLocalTimezone, dataTable);
                dataTable.Rows.Add(dataRow);
            }
            return ds;
        }

        public static DataTable ToDataTable<T>(this List<T> list, string[] filter, string frmName = "")
        {
            Type type = typeof(T);
            DataTable ds = new DataTable();
            // A null or empty list returns a table with no columns at all, not just a table with
            // no rows.
            if (list == null || list.Count == 0) return ds;
            foreach (var prop in type.GetProperties())
            {
                Type typeToHandle = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                if (string.IsNullOrEmpty(frmName))
                {
                    ds.Columns.Add(prop.Name, typeToHandle);
                }
                else
                {
                    // With frmName "Frm", the property Id becomes the column "Frm.Id", and every
                    // later lookup must use that joined name.
                    ds.Columns.Add(string.Join(".", frmName, prop.Name), typeToHandle);
                }

                // Filter entries are compared with the lowercased property name, so they must be
                // lowercase: "id" hides Id, but "Id" matches nothing. A hidden column keeps its
                // values in the table.
                if (filter != null && filter.Contains(prop.Name.ToLower()))
                {
                    if (string.IsNullOrEmpty(frmName))
                    {
                        ds.Columns[prop.Name].ColumnMapping = MappingType.Hidden;
                    }
                    else
                    {
                        ds.Columns[string.Join(".", frmName, prop.Name)].ColumnMapping = MappingType.Hidden;
                    }
                }
            }

            foreach (var entity in list)
            {
                var dataRow = ds.NewRow();
                foreach (var prop in type.GetProperties())
                {
                    if (string.IsNullOrEmpty(frmName))
                    {
                        // Null property values are stored as DBNull, because a DataRow represents
                        // a missing value that way.
                        dataRow[prop.Name] = prop.GetValue(entity, null) ?? System.DBNull.Value;
                    }
                    else
                    {
                        dataRow[string.Join(".", frmName, prop.Name)] = prop.GetValue(entity, null) ?? System.DBNull.Value;
                    }
                }
                ds.Rows.Add(dataRow);
            }

            return ds;
        }

        /// <summary>
        /// Converts the list to a data table with the given name, detached from its data set
        /// </summary>
        /// <param name="data"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static DataTable ConvertListToDataTable<T>(this List<T> data, string name)
        {
            DataSet ds = DataSetExtensions.ToDataSet(data, name, false);
            DataTable dt = ds.Tables[name];
            // A DataTable can belong to only one DataSet, so removing it lets the caller add it to
            // another.
            ds.Tables.Remove(dt);
            return dt;
        }
    }
}
