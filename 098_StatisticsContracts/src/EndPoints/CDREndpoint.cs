namespace Statistics.Contracts.EndPoints
{
    /// <summary>
    /// Holder for the routes of the CDR endpoints. The clients write their routes out themselves and take nothing from here.
    /// </summary>
    public static class CDREndpoint
    {
    }
}
