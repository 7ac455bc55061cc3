/*
 * Assigns fixed numeric ids to permissions, grouped by area: reseller, customers, users, licenses,
 * webhook calls, phone connectors and call-control logs. Each _Other member is its base member
 * plus one; for example, Users_Get is 11003 and Users_Get_Other is 11004. The values skip numbers
 * between groups, so they are not consecutive.
 */
namespace VelroRaSystem.Contracts.Enums
{
    public enum IdentityFunction
    {
        VelroRa_Manage_Functionality = 10990,
        VelroRa_WhitelabelReseller_Get = 10992,
        VelroRa_WhitelabelReseller_Edit = 10993,
        VelroRa_WhitelabelReseller_Delete = 10994,
        VelroRa_Customers_Get = 10996,
        VelroRa_Customers_Get_Other = 10997,
        VelroRa_Customers_Edit = 10998,
        VelroRa_Customers_Edit_Other = 10999,
        VelroRa_Customers_Delete = 11000,
        VelroRa_Customers_Delete_Other = 11001,
        VelroRa_Users_Get = 11003,
        VelroRa_Users_Get_Other = 11004,
        VelroRa_Users_Edit = 11005,
        VelroRa_Users_Edit_Other = 11006,
        VelroRa_Users_Delete = 11007,
        VelroRa_Users_Delete_Other = 11008,
        VelroRa_Licenses_Get = 11010,
        VelroRa_Licenses_Get_Other = 11011,
        VelroRa_Licenses_Edit = 11012,
        VelroRa_Licenses_Edit_Other = 11013,
        VelroRa_Licenses_Delete = 11014,
        VelroRa_Licenses_Delete_Other = 11015,
        VelroRa_WebhookCalls_Get = 11017,
        VelroRa_WebhookCalls_Get_Other = 11018,

        /// <summary>
        /// This group jumps from 11018 to 11045, and only Get has an _Other variant.
        /// </summary>
        VelroRa_PhoneConnectors_Get = 11045,
        VelroRa_PhoneConnectors_Get_Other = 11046,
        VelroRa_PhoneConnectors_Edit = 11047,
        VelroRa_PhoneConnectors_Delete = 11048,
        VelroRa_PhoneConnectors_Get_ClientSecrets = 11049,

        /// <summary>
        /// Starts at 11113, well after 11049.
        /// </summary>
        VelroRa_CallControl_Logs_Get = 11113,
        VelroRa_CallControl_Logs_Get_Other = 11114,
    }
}
