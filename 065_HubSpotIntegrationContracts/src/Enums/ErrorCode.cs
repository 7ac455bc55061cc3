/*
 * Error codes shared across the integration, each carrying an EnumMember string that serializers
 * honoring that attribute, such as DataContract serialization, write instead of the member name.
 * Common codes run from 0 to 8, and importer codes start at 100.
 */
using System.Runtime.Serialization;

namespace HubSpotIntegration.Contracts.Enums
{
    public enum ErrorCode
    {
        #region Common
        /// <summary>
        /// Zero is the enum default, so an unset ErrorCode reads as UNKNOWN_ERROR.
        /// </summary>
        [EnumMember(Value = "unknown_error")]
        UNKNOWN_ERROR = 0,
        [EnumMember(Value = "app_clientid_required")]
        APP_CLIENTID_REQUIRED = 1,
        [EnumMember(Value = "app_clientsecret_required")]
        APP_CLIENTSECRET_REQUIRED = 2,
        [EnumMember(Value = "app_not_found")]
        APP_NOT_FOUND = 3,
        [EnumMember(Value = "app_already_setup")]
        APP_ALREADY_SETUP = 4,
        [EnumMember(Value = "appurl_url_required")]
        APPURL_URL_REQUIRED = 5,
        [EnumMember(Value = "appurl_hastype")]
        APPURL_HASTYPE = 6,
        [EnumMember(Value = "appurl_not_found")]
        APPURL_NOT_FOUND = 7,
        [EnumMember(Value = "company_already_active")]
        COMPANY_ALREADY_ACTIVE = 8,
        #endregion Common

        #region Importer Service
        /// <summary>
        /// Importer codes form a separate block starting at 100.
        /// </summary>
        [EnumMember(Value = "importer_refresh_token")]
        IMPORTER_REFRESH_TOKEN = 100,
        [EnumMember(Value = "importer_contact")]
        IMPORTER_CONTACT = 101,
        [EnumMember(Value = "importer_hub_not_found")]
        IMPORTER_HUB_NOT_FOUND = 102,
        #endregion Importer Service
    }
}
