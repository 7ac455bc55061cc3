namespace DDI
{
    /// <summary>
    /// Function ids checked with ITokenManager.ValidateEmployeeAccessToFunction.
    /// </summary>
    public static class EmployeeFunctionality
    {
        /// <summary>
        /// The same function the detail view checks to let the invoice date be edited.
        /// </summary>
        public const int UserCanChangeDDIInvoiceDate = 73;
    }
}
