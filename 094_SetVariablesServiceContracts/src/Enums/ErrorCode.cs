namespace SetVariablesService.Contracts.Enums
{

    /// <summary>
    /// 
    /// Range: 0 - 99
    /// 
    /// SetVariables service
    /// 
    /// </summary>
    public enum ErrorCode
    {

        #region General

        /// <summary>
        /// Value 0 is also what an unset ErrorCode holds, so a default value reads as unknown.
        /// </summary>
        UNKOWN_ERROR = 0, // Unkown error code received in client side 
        SETVARIABLES_NOT_FOUND = 1, 
        SETVARIABLES_DATAHISTORY_NOT_FOUND = 2,
        SETVARIABLES_PAI_VALIDATION_ERROR = 3,
        /// <summary>
        /// Codes must stay within the 0 - 99 range documented above.
        /// </summary>
        SETVARIABLES_VALIDATION_ERROR = 4


        #endregion

    }
}
