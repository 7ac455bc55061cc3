namespace jalvoTra.EmployeeWizard
{
    /// <summary>
    /// Stored document templates the employee wizard uses, by id.
    /// </summary>
    public enum ErpDocuments
    {
        /// <summary>
        /// The list of new employees (name, login, password, access level, function key,
        /// locations) printed from the completion page.
        /// </summary>
        EmployeeWizard = 684,

        /// <summary>
        /// The e-mail that sends a new employee the link to set a password
        /// (IdentityService.DTO.DocumentTemplate.NewUserTokenEmailTemplateID).
        /// </summary>
        SendResetToken = 343
    }
}
