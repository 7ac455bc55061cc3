namespace VirtualPBXNew.Enums
{
    /// <summary>
    /// A scheduled action on an extension.
    /// </summary>
    public enum EnumPhoneActions
    {
        CFWDOn
    }
}
