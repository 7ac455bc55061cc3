using jalvoTra;

namespace jalvano
{
    /// <summary>
    /// Function (right) ids that frmEmployee checks through ITokenManager. The ids are taken from
    /// the EmployeeFunctions rights of the same meaning.
    /// </summary>
    internal static class FunctionClaims
    {
        public const int ValidateIsAdmin = (int)EmployeeFunctions.MainAdministrator;
        public const int ValidateIsEmployeeManager = (int)EmployeeFunctions.EmployeeAdmin;
        public const int ValidateCloseEmployee = (int)EmployeeFunctions.IsCloseEmployeeAllowed;
    }
}
