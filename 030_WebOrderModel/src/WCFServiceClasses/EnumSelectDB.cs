namespace WebOrderModel.WCFServiceClasses
{
    /// <summary>
    /// Names the database a query of the order service runs against. The service receives the
    /// member's name (WCF sends enums by name), so the names are what count; None leaves the choice
    /// to the service.
    /// </summary>
    public enum EnumSelectDB
    {
        None = 0,
        Default,
        Main,
        MasterDB,
        system,
        ERP,
        WOrder,
        WCFService,
        Connect,
        EDBTender,
        prolocdtmConnectionString
    }
}
