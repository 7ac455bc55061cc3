/*
 * Describes one conditional formatting rule: a column name, a value to match and a color.
 * CanApplyFormatting decides whether a row, or an override from customvalues, matches that value.
 * The Color property turns FormattingValue into a Color the first time it is read and keeps the
 * result. The class is a protobuf contract, so the tag numbers identify fields in stored or sent
 * data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using ProtoBuf;

namespace WebOrderModel
{
    [ProtoContract]
    public class MyjalvoTraColumnFormatting
    {
        [ProtoMember(1)]
        public int ID { get; set; }
        [ProtoMember(2)]
        public int OperatorId { get; set; }
        [ProtoMember(3)]
        public int jalvoTraID { get; set; }
        [ProtoMember(4)]
        public string ColumnName { get; set; }
        [ProtoMember(5)]
        public int FormattingID { get; set; }
        [ProtoMember(6)]
        public string ColumnValue { get; set; }
        /// <summary>
        /// Tag 7 is not used; tag numbers must stay unchanged so that existing data can still be
        /// read.
        /// </summary>
        [ProtoMember(8)]
        public string FormattingValue { get; set; }

        public bool CanApplyFormatting(DataRow row)
        {
            return CanApplyFormatting(row, null);
        }
        /// <summary>
        /// Keys of customvalues must be lower-case and trimmed, like the column name here. A
        /// matching entry replaces the row value and is compared with ColumnValue as an int.
        /// </summary>
        public bool CanApplyFormatting(DataRow row, Dictionary<string,int> customvalues)
        {
            var columnName = ColumnName.ToLower().Trim();
            if (customvalues != null && customvalues.ContainsKey(columnName))
                return customvalues[columnName] == Convert.ToInt32(this.ColumnValue);
            

            // Deleted and detached rows have no current value to read, so they never match. A null
            // ColumnValue never matches either.
            if (row.RowState != DataRowState.Deleted && row.RowState != DataRowState.Detached && this.ColumnValue != null)
            {
                // Bool is checked before null, so a null bool counts as false. ColumnValue 0
                // matches null or false, and 1 matches true. A ColumnValue that is not a number
                // throws here.
                if (row.Table.Columns[this.ColumnName].DataType == typeof(bool))
                {
                    // Cast boolean to int
                    if (row.IsNull(this.ColumnName) || !((bool)row[this.ColumnName]))
                    {
                        return Convert.ToInt32(this.ColumnValue) == 0;
                    }
                    else
                    {
                        return Convert.ToInt32(this.ColumnValue) == 1;
                    }
                }
                else if (row.IsNull(this.ColumnName))
                {
                    return this.ColumnValue.ToLower().Trim().Equals("null");
                }
                else if (this.ColumnValue.ToLower().Trim().Equals("not null"))
                {
                    return true;
                }
                else if (this.ColumnValue.ToLower().Trim().Equals("less than today") && row.Table.Columns[this.ColumnName].DataType == typeof(DateTime))
                {
                    return ((DateTime)row[this.ColumnName] < DateTime.Now);
                }
                else if (row.Table.Columns[this.ColumnName].DataType == typeof(int))
                {
                    return ((int)row[this.ColumnName] == Convert.ToInt32(this.ColumnValue));
                }
                else
                    return false ;
            }

            // Result cannot be determined.
            return false;

        }

        /// <summary>
        /// Color.Empty marks a color that has not been computed yet. On first read, the color is
        /// parsed from FormattingValue: a value starting with # is read as an HTML color such as
        /// #FF0000, and anything else as a color name.
        /// </summary>
        Color color = Color.Empty;
        public Color Color
        {
            get
            {
                if (color == Color.Empty)
                {
                    if (this.FormattingValue.StartsWith("#"))
                    {
                        color = ColorTranslator.FromHtml(this.FormattingValue);
                    }
                    else
                        color = Color.FromName(this.FormattingValue);
                }
                return color;
            }
        }

    }
}
