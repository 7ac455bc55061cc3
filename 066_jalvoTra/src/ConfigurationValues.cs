namespace jalvoTra
{
    /// <summary>
    /// Configuration Values
    /// </summary>
    public enum ConfigurationValues
    {
        /// <summary>
        /// WCF URL for OrderService
        /// </summary>
        WOSendpointAddress,
        /// <summary>
        /// Environment
        /// </summary>
        Environment,
        /// <summary>
        /// WLoperatorID
        /// </summary>
        WLoperatorID,
        /// <summary>
        /// Application name
        /// </summary>
        Application,
        /// <summary>
        /// Default namespace
        /// </summary>
        DefaultNamespace,
        /// <summary>
        /// Url to identity core
        /// </summary>
        IdentityURL,
        /// <summary>
        /// Url to log core
        /// </summary>
        LogURL,
        /// <summary>
        /// Url to erp core
        /// </summary>
        ErpURL,
        /// <summary>
        /// ClientSecret
        /// </summary>
        ClientSecret,
        /// <summary>
        /// Hostname
        /// </summary>
        Hostname,
        /// <summary>
        /// Url of TFS
        /// </summary>
        TFSUrl,
        /// <summary>
        /// Url of Statistics
        /// </summary>
        StatisticsURL,
        /// <summary>
        /// Url for mobile interface
        /// </summary>
        MobileUrl,
        /// <summary>
        /// Url to contracts core
        /// </summary>
        ContractsUrl,
        /// <summary>
        /// Version
        /// </summary>
        Version,
        /// <summary>
        /// Url to production database
        /// </summary>
        ApiProdURL,
        /// <summary>
        /// Url for creation of new generated invoice files
        /// </summary>
        invoicefileGeneratorUrl,
        /// <summary>
        /// Session ID for HTTP transaction session, used for logging
        /// </summary>
        SessionUniqueID,
        /// <summary>
        /// Url to the market place for client updates
        /// </summary>
        UpdateURL,
    }
}
