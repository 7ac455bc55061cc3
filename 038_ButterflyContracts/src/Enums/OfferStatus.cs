/*
 * Offer states with explicit values 1 and 2, so no member has the default value 0.
 */
namespace Butterfly.Contracts.Enums
{
    public enum OfferStatus
    {
        LOST = 1,
        IN_PROGRESS = 2
    }
}
