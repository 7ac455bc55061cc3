namespace NumberCentral.Contracts.Enums
{
    /// <summary>
    /// The network a number range belongs to. Unknown is never offered as a choice.
    /// </summary>
    public enum NetworkOperator
    {
        Unknown = 0,
        TELIA = 1,
        LORVANO = 2
    }
}
