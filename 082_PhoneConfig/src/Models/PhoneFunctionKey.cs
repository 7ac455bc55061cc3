namespace PhoneConfig.Models
{
    /// <summary>
    /// One programmable key of an extension's phone, as kept in PhoneFunctionKeys. OrderIndex is
    /// zero based.
    /// </summary>
    public class PhoneFunctionKey
    {
        public int Id { get; set; }
        public int Company { get; set; }
        public int SipExtensionsId { get; set; }
        public KeyType Type { get; set; }

        /// <summary>
        /// 1 writes the number as it is (speed dial); 0 makes a BLF key.
        /// </summary>
        public int KeyActionType { get; set; }

        public int OrderIndex { get; set; }
        public string Label { get; set; }
        public string Number { get; set; }
        public FunctionKeyType FunctionType { get; set; }
    }
}
