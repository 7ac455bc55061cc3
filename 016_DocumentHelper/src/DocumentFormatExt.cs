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
        csv
    }
}
