namespace CustomerContracts
{
    /// <summary>
    /// Permission ids the product editor checks through ITokenManager.ValidateEmployeeAccessToFunction;
    /// the values are those of the matching IdentityFunction members.
    /// </summary>
    public enum FunctionDTO
    {
        Product_Edit_Modal = Enums.IdentityFunction.Contracts_Product_Edit,
        Product_Edit_CheckedAreasLocked = Enums.IdentityFunction.Contracts_Admin_EditLockedAreas
    }
}
