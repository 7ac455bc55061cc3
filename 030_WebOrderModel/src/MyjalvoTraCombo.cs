/*
 * Describes a lookup bound to a column: values in ColumnName map to display text through the
 * source table that data.ComboSources holds under the same name. GetLookupDictionary builds and
 * caches that value-to-text map, and ComboTextColumn names the extra display column, which
 * HelperWeb.CompareDataTables skips. GetDataViewRowFilter fills values from a selected row into a
 * filter template. Members with ProtoMember tags are serialized; IsRibbonFilter and IsNullRowSet
 * are not.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ProtoBuf;

namespace WebOrderModel
{
    [ProtoContract]
    public class MyjalvoTraCombo
    {
        /// <summary>
        /// Suffix of the display text columns; CompareDataTables checks for the same text.
        /// </summary>
        public const String TEXTCOLUMN_POSTFIX = "_combo";
        [ProtoMember(1)]
        public int ID { get; set; }
        [ProtoMember(2)]
        public int jalvoTraID { get; set; }
        [ProtoMember(3)]
        public String SQLName { get; set; }
        [ProtoMember(4)]
        public String ValueMember { get; set; }
        [ProtoMember(5)]
        public String DisplayMember { get; set; }
        [ProtoMember(6)]
        public String ColumnName { get; set; }
        [ProtoMember(7)]
        public bool? AllowNull { get; set; }
        [ProtoMember(8)]
        public bool? FilterCombo { get; set; }
        [ProtoMember(9)]
        public bool? ListviewCombo { get; set; }
        [ProtoMember(10)]
        public bool? NoCompanyFilter { get; set; }
        [ProtoMember(11)]
        public string CheckhedValues { get; set; }
        [ProtoMember(12)]
        public string Filter { get; set; }
        [ProtoMember(13)]
        public bool? AutoHideColumnIfFiltered { get; set; }
        [ProtoMember(14)]
        public String SelectList { get; set; }
        [ProtoMember(15)]
        public String DataViewRowFilter { get; set; }
        [ProtoMember(16)]
        public String Database { get; set; }
        [ProtoMember(17)]
        public String JoinTable { get; set; }
        [ProtoMember(18)]
        public String JoinColumn { get; set; }
        [ProtoMember(19)]
        public String JoinValueColumn { get; set; }
        [ProtoMember(20)]
        public bool UseInTableSearch { get; set; }
        [ProtoMember(21)]
        public String ComboDataViewRowFilter { get; set; }
        public bool IsRibbonFilter { get; set; }
        public string ComboTextColumn
        {
            get
            {
                return ColumnName + TEXTCOLUMN_POSTFIX;
            }
        }
        public override string ToString()
        {
            return this.SQLName;
        }

        bool _IsNullRowSet = false;
        public bool IsNullRowSet
        {
            get
            {
                return _IsNullRowSet;
            }
            set
            {
                _IsNullRowSet = value;
            }
        }
        /// <summary>
        /// Built on the first call and then kept, so the data passed in later calls is ignored.
        /// </summary>
        private Dictionary<string, string> combolookup = null;
        public Dictionary<string, string> GetLookupDictionary(MyTableEditData data)
        {
            if (combolookup == null)
            {
                try
                {
                    combolookup = new Dictionary<string, string>();
                    foreach (DataRow row in data.ComboSources.Tables[ColumnName].Rows)
                    {
                        // Keys are value texts; when a value repeats, the last display text wins.
                        combolookup[row[ValueMember].ToString()] = row[DisplayMember].ToString();
                    }
                }
                catch (Exception)
                {
                    // Any failure, such as ComboSources having no table named ColumnName, makes
                    // this call return null.
                    return null;
                }
            }
            return combolookup;
        }

        public string GetDataViewRowFilter(DataRow SelectedRow)
        {
            if (!String.IsNullOrWhiteSpace(this.DataViewRowFilter))
            {
                int pos = 0;
                string filter = this.DataViewRowFilter;
                // Each pass replaces every copy of one placeholder, so the loop ends when no
                // placeholder is left.
                while ((pos = filter.IndexOf("@Row[")) >= 0)
                {
                    pos += 5;
                    int end = filter.IndexOf("]", pos);
                    // A placeholder without a closing bracket empties the filter, which ends the
                    // loop and returns an empty string.
                    if (end > 0)
                    {
                        string colName = filter.Substring(pos, end - pos);
                        // A null value in a referenced column means no filter can be built, so
                        // null is returned.
                        if (SelectedRow.IsNull(colName))
                            return null;
                        filter = filter.Replace("@Row[" + colName + "]", SelectedRow[colName].ToString());
                    }
                    else
                        filter = "";
                }
                return filter;
            }
            return null;
        }

    }
}
