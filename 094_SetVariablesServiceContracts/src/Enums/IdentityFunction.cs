using System;

namespace SetVariablesService.Contracts.Enums
{
    /// <summary>
    /// Range: 10900 - 10999
    /// </summary>
    public enum IdentityFunction
    {
        #region SetVariables


        // NOTE: IF CHANGING IDENTITY FUNCTION
        // CHANGE IN AUTHORIZATION AS WELL!!!
        SetVariable_Manage_Other = 10947,
        /// <summary>
        /// Codes sit in 10900 - 10999; Get, Post, Put and Delete take 10943 to 10946, then Other
        /// 10947, OtherCompany 10948.
        /// </summary>
        SetVariable_Manage_Get = 10943,
        SetVariable_Manage_Post = 10944,
        SetVariable_Manage_Put = 10945,
        SetVariable_Manage_Delete = 10946,
        SetVariable_Manage_OtherCompany = 10948

        #endregion
    }
}
