namespace WebOrderModel.WCFServiceClasses
{
    /// <summary>
    /// Kind of print job for CreatePrintJob and CreatePrintJob2. No caller names a member; the
    /// programs pass the job number as an int (CreatePrintJob3).
    /// </summary>
    public enum EnumPrintJobType
    {
    }
}
