namespace Mobiles.Contracts.Enums
{
    /// <summary>
    /// The kind of a SIM card in stock.
    /// </summary>
    public enum SimCardType
    {
        Normal,
        Prepaid,
        Esim,
        Smartwatch,
        eSim = Esim,
        E_Sim = Esim,
        ESim = Esim
    }
}
