/*
 * Error codes numbered implicitly after UNKOWN = 0, so WL_SOFTWARE_NOTFOUND is 1 and
 * WL_WEBSITECONFIG_VALUE_NAME_NOTSET is 9.
 */
namespace WhitelabelService.Contracts.Enums
{
    public enum ErrorCode
    {
        UNKOWN = 0,
        /// <summary>
        /// Inserting a member earlier renumbers every later one.
        /// </summary>
        WL_SOFTWARE_NOTFOUND,
        WL_SOFTWARE_NAME_NOTSET,
        WL_WEBSITECONFIG_NOTFOUND,
        WL_WEBSITECONFIG_ROOTDOMAIN_NOTSET,
        WL_WEBSITECONFIG_SUBDOMAIN_NOTSET,
        WL_WEBSITECONFIG_SITETYPE_NOTFOUND,
        WL_OPERATOR_NOTFOUND,
        WL_WEBSITECONFIG_VALUE_NOTFOUND,
        WL_WEBSITECONFIG_VALUE_NAME_NOTSET
    }
}
