namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The program command types as Rad3Program compares them; same numbers as jalvoTra.EnumCommandTypeId.
    /// </summary>
    public enum CommandType : byte
    {
        Table = (byte)jalvoTra.EnumCommandTypeId.Table,
        View = (byte)jalvoTra.EnumCommandTypeId.View,
        SQLCommand = (byte)jalvoTra.EnumCommandTypeId.SQLCommand,
        WindowsForm = (byte)jalvoTra.EnumCommandTypeId.WindowsForm,
        StoredProcedure = (byte)jalvoTra.EnumCommandTypeId.StoredProcedure,
        SPAsTextBuilder = (byte)jalvoTra.EnumCommandTypeId.SPAsTextBuilder,
        SystemCommand = (byte)jalvoTra.EnumCommandTypeId.SystemCommand,
        Cloaked = (byte)jalvoTra.EnumCommandTypeId.Cloaked
    }
}
