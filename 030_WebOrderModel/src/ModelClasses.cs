/*
 * Shared model types: two int-backed enums whose numbers are stored, a flags enum whose options
 * combine, and a small serializable record of an SQL parameter's name, numeric type code and
 * position.
 */
using System;

namespace WebOrderModel
{
    /// <summary>
    /// These values are stored as ints, so existing numbers must not change.
    /// </summary>
    public enum EnumRibonTypes : int
    {
        Button = 1,
        DropDownButton = 2,
        RadioButton = 3,
        SplitButton = 4,
        ToggleButton = 5,
        DateTime = 6,
        AdvanceSearchButton = 7,
        AdvanceDateTime = 8,
        AdvanceDateTimeRange = 9,
        DropDownButton_Radion = 10,
        DateTimeNew = 11
    }

    /// <summary>
    /// The numbers are stored values.
    /// </summary>
    public enum EnumColumntypes : int
    {
        Filter = 1,
        Grouping = 2,
        Sorting = 3,
        Command = 4,
        Class = 5,
        SQLCommand = 6
    }

    /// <summary>
    /// Each option is a separate bit, so they can be combined: FriendWithRibbons |
    /// FriendWithColumnsFormatting gives 5, and each one is tested with &amp; or HasFlag.
    /// </summary>
    [Flags]
    public enum FriendjalvoTraOptions : int
    {
        FriendWithRibbons = 1,
        FriendWithComBoSources = 2,
        FriendWithColumnsFormatting = 4
    }


    [Serializable]
    public class SqlParameterInfo
    {
        public SqlParameterInfo(string name, int sqltype, int index)
        {
            Name = name;
            SQLDBType = sqltype;
            Index = index;
        }

        /// <summary>
        /// Leaves Name null and both numbers 0.
        /// </summary>
        public SqlParameterInfo()
        {
        }

        public string Name { get; set; }
        public int SQLDBType { get; set; }
        public int Index { get; set; }
    }
}
