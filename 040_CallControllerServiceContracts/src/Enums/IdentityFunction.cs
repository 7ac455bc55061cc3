/*
 * Function identifiers with fixed explicit values, so each member converts to exactly that
 * integer.
 */
namespace CallControllerService.Contracts.Enums
{
    public enum IdentityFunction
    {
        CallController_Whitelabels_Other = 10624,
        CallController_Calls_PickCall = 10627,
        CallController_Calls_PickCall_Other = 10626,
        CallController_Calls_OtherCompanies = 10628,
    }
}
