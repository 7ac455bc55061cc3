namespace jalvoTra
{
    /// <summary>
    /// Which windows of a program a ribbon belongs to (stored as MyjalvoTraRibbon.FormTypeID).
    /// </summary>
    public enum EnumFormTypes : int
    {
        MainForm = 1,
        DetailForm = 2,
        Both = 3,
        MasterDetailForm = 4
    }
}
