namespace jalvano
{
    /// <summary>
    /// The economics job services an invoice run can start, by the service ID the job table keeps.
    /// </summary>
    public enum EconomicsJobServiceEnum
    {
        EconomicsJobCommissionFixed = 1,
        EconomicsJobCommissionUsage = 2,
        EconomicsJobMobileCDR = 3,
        EconomicsJobFixnetCDR = 4,
        EconomicsJobSIPExtensions = 5,
        EconomicsJobDDI = 6,
        EconomicsJobFax = 7,
        EconomicsJobFinancials = 8,
        EconomicsJobDravilor = 9,
        EconomicsJobSMSGateway = 10,
        EconomicsJobTurboTracker = 11,
        EconomicsJobDeveloperMobileCDR = 12,
        EconomicsJobZenranixData = 13
    }
}
