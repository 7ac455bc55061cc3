/*
 * Lists the permission functions the employee service refers to, each fixed to an int id. Most
 * blocks pair a plain right with an _Other variant, and some add Delete or OtherCompanies entries.
 * Only the int value identifies a function. Changing a number, or giving two members the same one
 * (which C# allows), changes which right is meant.
 */
namespace EmployeeService.Contracts.Enums
{
    public enum IdentityFunction : int
    {
        // IpOffice (EmployeeService relevant)
        ipoffice_CrossWhiteLabels = 31,
        /// <summary>
        /// These two ids, 31 and 10013, lie outside the 102xx range used by the service's own
        /// blocks below.
        /// </summary>
        ipoffice_AccessAllCompaniesAndLogins = 10013,

        // Employees
        EmployeeService_Employees_Get = 10202,
        EmployeeService_Employees_Get_Other = 10203,
        /// <summary>
        /// OtherCompanies ids such as 10474 break the numeric run of their block. Declaration order
        /// and numeric order therefore differ, and sorting by value regroups the members.
        /// </summary>
        EmployeeService_Employees_OtherCompanies = 10474,
        EmployeeService_Employees_Edit = 10204,
        EmployeeService_Employees_Edit_Other = 10205,
        EmployeeService_Employees_Delete = 10206,

        // GoogleToken
        EmployeeService_GoogleToken_Get = 10207,
        EmployeeService_GoogleToken_Get_Other = 10208,
        EmployeeService_GoogleToken_Edit = 10209,
        EmployeeService_GoogleToken_Edit_Other = 10210,
        EmployeeService_GoogleToken_Delete = 10211,
        EmployeeService_GoogleToken_Delete_Other = 10212,
        EmployeeService_GoogleToken_OtherCompanies = 10482,

        // Follower Company
        EmployeeService_Followers_Company_Get = 10213,
        EmployeeService_Followers_Company_Get_Other = 10214,
        EmployeeService_Followers_Company_Edit = 10215,
        EmployeeService_Followers_Company_Edit_Other = 10216,

        // Follower Employee
        EmployeeService_Followers_Employee_Get = 10217,
        EmployeeService_Followers_Employee_Get_Other = 10218,
        EmployeeService_Followers_Employee_Edit = 10219,
        EmployeeService_Followers_Employee_Edit_Other = 10220,

        // Follower TaskGroup
        EmployeeService_Followers_TaskGroup_Get = 10221,
        EmployeeService_Followers_TaskGroup_Get_Other = 10222,
        EmployeeService_Followers_TaskGroup_Edit = 10223,
        EmployeeService_Followers_TaskGroup_Edit_Other = 10224,

        // Company Locations
        EmployeeService_CompanyLocations_Get = 10225,
        EmployeeService_CompanyLocations_Get_Other = 10226,
        EmployeeService_CompanyLocations_OtherCompanies = 10475,
        EmployeeService_CompanyLocations_Edit = 10227,
        EmployeeService_CompanyLocations_Edit_Other = 10228,

        // CommissionGroups
        EmployeeService_CommissionGroups_Get = 10229,
        EmployeeService_CommissionGroups_Get_Other = 10230,
        EmployeeService_CommissionGroups_Edit = 10231,
        EmployeeService_CommissionGroups_Edit_Other = 10232,
        EmployeeService_CommissionGroups_OtherCompanies = 10481,

        /// <summary>
        /// The standalone entries from here on follow no block pattern and have scattered ids. A
        /// new id has to be checked against the whole enum for duplicates.
        /// </summary>
        EmployeeService_EmployeeCSVImport = 10347,

        EmployeeService_Employees_GetIPNExtension = 10389,

        Developer_Manage_Functionality = 10117,

        Developer_SyncEvents = 10453,

        EmployeeService_Whitelabel_Others = 10473,

        EmployeeService_Employees_Picture_Update = 10509,

        /// <summary>
        /// The state ids run 10575 to 10577 and then 10579 and 10580; 10578 is not assigned in this
        /// enum.
        /// </summary>
        EmployeeService_States_Created = 10575,
        EmployeeService_States_Edit = 10576,
        EmployeeService_States_Delete = 10577,
        EmployeeService_EmployeeStates_OtherCompany = 10579,
        EmployeeService_EmployeeStates_OtherEmployees = 10580
    }
}
