namespace Mobiles.Contracts.Enums
{
    /// <summary>
    /// The network a mobile subscription runs on.
    /// </summary>
    public enum NetworkOperator
    {
        LORVANO,
        LorvaNo,
        WM_LorvaNo,
        SYSAZA,
        Telia,
        Telmore,
        Nuuday,
        Eno,
        ComX
    }
}
