namespace PhoneConfig.Models
{
    /// <summary>
    /// Format of a configuration text. Auto detects it from the text; NAN is no known format.
    /// </summary>
    public enum PhoneConfigParserType
    {
        NAN = 0,
        Auto = 1,
        Snom = 2,
        Yealink = 3
    }
}
