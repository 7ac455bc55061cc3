namespace PhoneConfig.Models
{
    /// <summary>
    /// What a function key does. A stored empty value counts as BLF; the Snom form lists the
    /// names in this order.
    /// </summary>
    public enum FunctionKeyType
    {
        BLF = 0,
        Transfer = 1
    }
}
