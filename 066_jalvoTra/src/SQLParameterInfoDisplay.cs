/*
 * Wraps one SQL parameter for a parameter form, binding its text value to a Telerik editor and
 * turning that text into a typed value for a query. The value is kept as a string: SetValue and
 * the date-picker branch of SetControlValue write dates in Danish culture format, and GetValue
 * parses the text back according to the parameter's SqlDbType. The protobuf-net Serialize and
 * Deserialize pair stores only ParameterName and Value, so paramInfo and its type information are
 * not part of a round trip.
 */
using System;
using System.IO;
using System.Linq;
using WebOrderModel;
using ProtoBuf;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using elbeLix;
using System.Data;
using Telerik.WinControls.Primitives;
using Telerik.WinControls;
using Communicator.Services.DTO;

namespace jalvoTra
{
    [ProtoContract]
    public class SQLParameterInfoDisplay
    {
        /// <summary>
        /// Source of the name and the SqlDbType. DBType and GetValue read it, so they need an
        /// instance made with the MySqlParameterInfo constructor.
        /// </summary>
        internal MySqlParameterInfo paramInfo;

        [ProtoMember(1)]
        public string ParameterName
        {
            // The name from paramInfo wins over the stored field. The setter therefore only
            // matters for instances without paramInfo, such as those made with the parameterless
            // constructor.
            get { return paramInfo == null ? parametername : paramInfo.Name; }
            set { parametername = value; }
        }

        [ProtoMember(2)]
        public string Value { get; set; }

        public RadDateTimePickerElement AssociatedControl;
        private string parametername = null;
        /// <summary>
        /// Set by SetValue. When true, GetValue keeps the hour and minute instead of only the date.
        /// </summary>
        private bool _isTimePicker = false;

        public SQLParameterInfoDisplay(MySqlParameterInfo info)
        {
            paramInfo = info;
        }

        public SQLParameterInfoDisplay()
        {
        }

        public bool IsFromDate
        {
            get
            {
                // Case-insensitive substring match. For example, "@DateFrom" lowers to
                // "@datefrom", which contains "datefrom". IsToDate works the same way, so
                // "@EndDate" counts as a to-date.
                string name = ParameterName.ToLower();
                return name.Contains("datefrom") || name.Contains("fromdate") || name.Contains("startdate");
            }
        }

        public bool IsToDate
        {
            get
            {
                string name = ParameterName.ToLower();
                return name.Contains("dateto") || name.Contains("todate") || name.Contains("enddate");
            }
        }

        public string DisplayName
        {
            get
            {
                // Strips one leading "@", so "@StartDate" is shown as "StartDate".
                if (ParameterName != null && ParameterName.StartsWith("@")) return ParameterName.Substring(1);
                else return ParameterName;
            }
        }

        public System.Data.SqlDbType DBType
        {
            // Casts the stored number straight to SqlDbType, so that number must follow the enum's
            // own numbering.
            get { return (System.Data.SqlDbType)paramInfo.SQLDBType; }
        }

        public bool IsText
        {
            get { return this.DBType == System.Data.SqlDbType.VarChar || this.DBType == System.Data.SqlDbType.NVarChar; }
        }

        public bool IsDateTime
        {
            get { return this.DBType == System.Data.SqlDbType.DateTime || this.DBType == System.Data.SqlDbType.Date || this.DBType == System.Data.SqlDbType.DateTime2; }
        }

        /// <summary>
        /// Writes the array with protobuf-net. Only the members tagged 1 and 2 are stored.
        /// </summary>
        public static byte[] Serialize(SQLParameterInfoDisplay[] list)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                Serializer.Serialize(ms, list);
                return ms.ToArray();
            }
        }

        public static SQLParameterInfoDisplay[] Deserialize(byte[] bytes)
        {
            using (MemoryStream ms = new MemoryStream(bytes))
            {
                return Serializer.Deserialize<SQLParameterInfoDisplay[]>(ms);
            }
        }

        internal object GetValue()
        {
            try
            {
                if (Value == null)
                {
                    // A null Value becomes DBNull.Value whatever the type, which ADO.NET reads as
                    // SQL NULL.
                    return DBNull.Value;
                }
                else
                {
                    switch ((SqlDbType)paramInfo.SQLDBType)
                    {
                        case System.Data.SqlDbType.NVarChar:
                        case System.Data.SqlDbType.VarChar:
                            return (string)(Value.ToString());
                        case System.Data.SqlDbType.DateTime:
                        case System.Data.SqlDbType.Date:
                        case System.Data.SqlDbType.DateTime2:
                            // Dates are parsed with the Danish format that SetValue writes. When
                            // TryParse fails it sets val to DateTime.MinValue, so the result is
                            // 0001-01-01.
                            DateTime val = DateTime.Now;
                            DateTime.TryParse(Value, Helper.DanishCulture.DateTimeFormat, System.Globalization.DateTimeStyles.None, out val);
                            // Time pickers keep hours and minutes with the seconds zeroed, so
                            // 14:37:52 becomes 14:37:00. Other date parameters drop the time
                            // entirely.
                            if (_isTimePicker)
                            {
                                return new DateTime(val.Year, val.Month, val.Day, val.Hour, val.Minute, 0);
                            }
                            return new DateTime(val.Year, val.Month, val.Day);
                        case System.Data.SqlDbType.Bit:
                            // Only the exact text "1" counts as true. "0", "true" or any other
                            // text gives false.
                            return Value == "1";
                        default:
                            return Convert.ToDouble(Value);
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrows with the parameter name in front, for example "@Amount => Input string
                // was not in a correct format.", replacing the original exception type with
                // Exception.
                throw new Exception(ParameterName + " => " + ex.Message);
            }
        }
        /// <summary>
        /// The runtime type of the control picks the branch. Most branches push Value into the
        /// control, but a date picker with no saved text pulls its current date into Value instead.
        /// Any other control type throws.
        /// </summary>
        internal void SetControlValue(object datetimpic, MyjalvoTraSystem program = null)
        {
            if (datetimpic is RadDateTimePickerElement)
            {
                RadDateTimePickerElement elem = (RadDateTimePickerElement)datetimpic;
                // A program-level default start date overrides any saved Value. IsToDate tells
                // Helper.GetDateForm which end of the range to produce, and the result is written
                // back into Value.
                if (program != null && program.DefaultStartDateForm.HasValue)
                {
                    elem.Value = Helper.GetDateForm(program.DefaultStartDateForm.Value, IsToDate);
                    this.Value = elem.Value.Value.ToString(Helper.DanishCulture);
                }
                else
                {
                    // Saved text goes through GetValue, so it must parse as the parameter's date
                    // type. With no saved text, the picker's current date becomes Value.
                    if (this.Value != null) elem.Value = (DateTime?)GetValue();
                    else this.Value = elem.Value.Value.ToString(Helper.DanishCulture);
                }
            }
            else if (datetimpic is RadTextBoxElement)
            {
                if (this.Value != null) ((RadTextBoxElement)datetimpic).Text = Value;
            }
            else if (datetimpic is RibbonCompanyComboBox)
            {
                int id = 0;
                if (this.Value != null && int.TryParse(Value, out id))
                {
                    ((RibbonCompanyComboBox)datetimpic).SetCompany(id);
                }
            }
            else if (datetimpic is RadDropDownListElement)
            {
                ((RadDropDownListElement)datetimpic).SelectedValue = Value;
            }
            else if (datetimpic is RadToggleButtonElement)
            {
                // A null Value is normalised to "0", so the toggle starts unchecked and GetValue
                // later returns false rather than DBNull.
                if (Value == null) Value = "0";
                ((RadToggleButtonElement)datetimpic).IsChecked = Value == "1";
            }
            else throw new Exception("Cannot bind to control");

        }

        internal void SetValue(DateTime dateTime, bool isTimePicker)
        {
            // Stored in Danish culture format so that GetValue can parse it back with the same
            // format.
            Value = dateTime.ToString(Helper.DanishCulture);
            _isTimePicker = isTimePicker;
        }
    }
}
