/*
 * Status values for contracts and recipients, each pinned to an explicit integer. UNKNOWN is 0, so
 * it is the default.
 */
namespace OfferSystem.Contracts.Enums
{
    public enum EnvelopeStatus
    {
        UNKNOWN = 0,
        CREATED = 1,
        DECLINED = 2,
        DELETED = 3,
        DELIVERED = 4,
        SENT = 5,
        SIGNED = 6,
        TEMPLATE = 7,
        TIMEDOUT = 8,
        VOIDED = 9,
        COMPLETED = 10,
        CORRECT = 11,
    }
}
