/*
 * Access levels with explicit integer values, each carrying a numbered Description label.
 */
using System.ComponentModel;

namespace Employees.Enums
{
    /// <summary>
    /// The numbered labels follow an order unrelated to the values: item 3, WL administrator, is
    /// 11, while item 6, Forhandler, is 2.
    /// </summary>
    public enum AccessLevels
    {
        [Description("1. Administrator")]
        Administor = 1,

        [Description("2. Supporter")]
        Supporter = 4,

        [Description("3. WL administrator")]
        WLAdminstrator = 11,

        [Description("4. WL support")]
        WlSupport = 13,

        [Description("5. Sælger")]
        Sælger = 5,

        [Description("6. Forhandler")]
        Forhandler = 2,

        [Description("7. Bruger administrator")]
        BrugerAdministrator = 12,

        [Description("8. Bruger")]
        Bruger = 3
    }
}
