/*
 * Names operations on software, release notes and webhooks with fixed integer codes.
 */
namespace ReleaseSystem.Contracts.Enums
{
    public enum IdentityFunction : int
    {
        ReleaseSystem_Software_Get = 10599,
        ReleaseSystem_Software_Edit = 10600,
        ReleaseSystem_Software_Delete = 10601,
        /// <summary>
        /// Codes are explicit and not consecutive: this is 10617, while Edit is 10603.
        /// </summary>
        ReleaseSystem_ReleaseNote_Get = 10617,
        ReleaseSystem_ReleaseNote_Edit = 10603,
        ReleaseSystem_ReleaseNote_Delete = 10604,
        ReleaseSystem_ReleaseNote_SetReleased = 10605,
        ReleaseSystem_ReleaseWebhook_Get = 10607,
        ReleaseSystem_ReleaseWebhook_Edit = 10608,
        ReleaseSystem_ReleaseWebhook_Delete = 10609
    }
}
