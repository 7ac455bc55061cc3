namespace Statistics.Contracts.EndPoints
{
    /// <summary>
    /// Holder for the routes of the call history endpoints. The clients write their routes out themselves and take nothing from here.
    /// </summary>
    public static class CallHistoryEndPoints
    {
    }
}
