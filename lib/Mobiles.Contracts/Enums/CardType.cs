namespace Mobiles.Contracts.Enums
{
    /// <summary>
    /// The role of a card on a mobile: the main (voice) card or a data sharing card. The callers
    /// name the same two roles in several ways; each name is kept as an alias.
    /// </summary>
    public enum CardType
    {
        Main,
        DataSharing,
        Primary = Main,
        PrimaryCard = Main,
        Hovedkort = Main,
        MobileVoiceCard = Main,
        DataCard = DataSharing,
        Datacard = DataSharing,
        Datadelingskort = DataSharing,
        MobileDataCardForAdditional = DataSharing,
        Normal = Main
    }
}
