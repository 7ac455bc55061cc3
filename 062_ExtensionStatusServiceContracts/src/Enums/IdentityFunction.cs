/*
 * Identity function codes with explicit values, so member order does not change them; the values
 * are not contiguous, as the last one jumps from 10538 to 11099.
 */
namespace ExtensionStatusService.Contracts.Enums
{
    public enum IdentityFunction
    {
        ExtensionStatusService_Companies_Other = 10532,
        ExtensionStatusService_ChangeStatus = 10533,
        ExtensionStatusService_ChangeStatus_Other = 10534,
        ExtensionStatusService_PeerStatus = 10535,
        ExtensionStatusService_PeerStatus_Other = 10536,
        ExtensionStatusService_PhoneStatus = 10537,
        ExtensionStatusService_PhoneStatus_Other = 10538,
        ExtensionStatusService_DefaultExtensions_Other = 11099
    }
}
