namespace PhoneConfig.Models
{
    /// <summary>
    /// Kind of a programmable key, stored as its number in PhoneFunctionKeys.KeyType. Number and
    /// Line are the older names of FunctionKey and LineKey: the Snom forms write Number keys that
    /// are read back as KeyType 1 rows and validated as function keys.
    /// </summary>
    public enum KeyType
    {
        None = 0,
        FunctionKey = 1,
        Number = FunctionKey,
        LineKey = 2,
        Line = LineKey,
        MemoryKey = 3,
        BDK = 4
    }
}
