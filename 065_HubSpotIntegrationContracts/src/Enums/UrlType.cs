/*
 * Kinds of app URL; Redirect_URL is zero and so the default.
 */
namespace HubSpotIntegration.Contracts.Enums
{
    public enum UrlType
    {
        Redirect_URL = 0,
        Install_URL = 1,
        Success_URL = 2,
        Error_URL = 3
    }
}
