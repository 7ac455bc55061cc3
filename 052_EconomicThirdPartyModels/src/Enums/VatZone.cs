/*
 * EU, ABROAD and INLAND_WITHOUTTAT follow INLAND as 2, 3 and 4, and no member is 0.
 */
namespace Economic.ThirdPartyModels.Enums
{
    public enum VatZone
    {
        INLAND = 1,
        EU,
        ABROAD,
        INLAND_WITHOUTTAT
    }
}
