namespace WebOrderModel.WCFServiceClasses
{
    /// <summary>
    /// File format of a print job. Callers write the PDF format both as PDF and as pdf; both
    /// names stand for the same value.
    /// </summary>
    public enum EnumPrintFileType
    {
        PDF = 0,
        pdf = PDF,
        WordDoc = 1
    }
}
