namespace Architecture.Contracts
{
    /// <summary>
    /// The main program's state as the view models see it (jalvoTra.CommonInfo implements it).
    /// </summary>
    public interface ICommonInfo
    {
        /// <summary>
        /// The OCH operator user of the signed-in user; null when the user has none.
        /// </summary>
        int? OchOperatorUserId { get; }

        /// <summary>
        /// The id of the row selected in the current screen, 0 when there is none.
        /// </summary>
        int SelectedRowId { get; }
    }
}
