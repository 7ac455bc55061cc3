namespace jalvoTra
{
    /// <summary>
    /// A program's command type (MyjalvoTraSystem.CommandType, rows of PBXCommon.dbo.CommandTypes).
    /// SQLCommand, WindowsForm, StoredProcedure and SystemCommand are the numbers used in
    /// MyjalvoTraSystem and RadMain.
    /// </summary>
    public enum EnumCommandTypeId : int
    {
        Table = 1,
        View = 2,
        SQLCommand = 3,
        WindowsForm = 4,
        StoredProcedure = 7,
        SPAsTextBuilder = 8,
        SystemCommand = 9,
        Cloaked = 10
    }
}
