namespace Events.Enums
{
    /// <summary>
    /// Export formats. The lower-case name is used as the file extension. CSV and EXCEL are the
    /// upper-case spellings some view models use for Csv and Excel.
    /// </summary>
    public enum ExportDataFormat
    {
        Csv,
        Text,
        Html,
        Pdf,
        Xls,
        Xlsx,
        Excel,
        CSV = Csv,
        EXCEL = Excel
    }
}
