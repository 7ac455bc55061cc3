/*
 * Subscription kinds 0 to 10; the second group are aliases of the first, so GroupExt and
 * SIPEXTENSION are both 6, and ToString may return either name for a shared value.
 */
namespace ContractRating.Contracts.Enums
{
    public enum SubscriptionType
    {
        UNKNOWN = 0,
        MOBILE = 1,
        DDI = 2,
        FAX = 3,
        FIXCOST = 4,
        DRAVILOR = 5,
        SIPEXTENSION = 6,
        TRACKER = 7,
        SMS_GATEWAY = 8,
        CONTRACT_PRICE = 9,
        ADMINISTRATION_FEE = 10,

        None = UNKNOWN,
        Mobile = MOBILE,
        Fax = FAX,
        FixedAmount = FIXCOST,
        BroadBand = DRAVILOR,
        GroupExt = SIPEXTENSION,
        Tracker = TRACKER,
        SMSGateway = SMS_GATEWAY,
        Contract = CONTRACT_PRICE,
        ContractAdministrationFee = ADMINISTRATION_FEE
    }
}
