/*
 * Defines the result types returned by a login. LoginResult bundles the access level,
 * translations, databases, system definitions, menus, ribbons, companies, employee data and
 * several defaults. MobileLoginResult holds the smaller set a mobile client gets: a success flag,
 * IDs, mobile numbers and their defaults.
 */
using System;
using System.Data;
using WebOrderDB;

namespace WebOrderModel
{
    /// <summary>
    /// Marked Serializable, so binary serialization writes the public fields (Translations,
    /// jalvoTras and others) as well as the properties.
    /// </summary>
    [Serializable]
    public class LoginResult
    {
        public int AccessLevelID { get; set; }
        public Translation[] Translations;
        public String[] Databases { get; set; }
        public String Asterisk { get; set; }
        /// <summary>
        /// jalvoTras, jalvoTraMenuList, jalvoTraSetup and jalvoTraRibbons use the lower-case
        /// jalvoTra types, not the MyjalvoTra classes in this project.
        /// </summary>
        public jalvoTraSystem[] jalvoTras;
        public jalvoTraMenus[] jalvoTraMenuList;
        public DataTable Companies { get; set; }
        public Employee Employee { get; set; }
        public String ConfigUrl { get; set; }
        public jalvoTraSetup jalvoTraSetup;
        public zalmenixSystem System { get; set; }
        public string DefaultExtension { get; set; }
        public jalvoTraRibbon[] jalvoTraRibbons;
        public Language[] Languages;
        public string DefaultMobile { get; set; }
        public string DefaultExtensionName { get; set; }
        public string DefaultPpAddress { get; set; }
        public EmployeeApp EmployeeApp { get; set; }
        public LoginResult() {
        }
        public string Token { get; set; }
    }

    public class MobileLoginResult
    {
        public bool Success { get; set; }
        public string CompanyName { get; set; }
        public int WlOperatorId { get; set; }
        public int EmployeeId { get; set; }
        public int Company { get; set; }
        public int Server { get; set; }
        /// <summary>
        /// MobileNumbers and MobileNames are separate arrays; nothing here keeps their lengths or
        /// order in step.
        /// </summary>
        public String[] MobileNumbers { get; set; }
        public String[] MobileNames { get; set; }
        public String[] OutgoingIds { get; set; }
        public String AsteriskClient { get; set; }
        public String DefaultMobile { get; set; }
        public String DefaultOutgoingId { get; set; }
        public String DefaultTrunk { get; set; }
        public string Token { get; set; }
    }

}
