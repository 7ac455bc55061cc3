namespace Mobiles.Contracts.Enums
{
    /// <summary>
    /// The format of a mobile update file.
    /// </summary>
    public enum FileType
    {
        Excel,
        Csv
    }
}
