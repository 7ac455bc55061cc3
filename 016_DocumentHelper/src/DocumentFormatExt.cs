namespace DocumentHelper
{
    /// <summary>
    /// The file formats a document can be written in.
    /// </summary>
    public enum DocumentFormatExt
    {
        PDF,
        docx,
        xlsx,
        csv,
        Text,
        html,
        Xls,
        Mix,
        pdf = PDF,
        Xlsx = xlsx,
        Csv = csv,
        CSV = csv
    }
}
