namespace Mobiles.Contracts.Enums
{
    /// <summary>
    /// The direction of a number porting.
    /// </summary>
    public enum PortingType
    {
        Import,
        Export
    }
}
