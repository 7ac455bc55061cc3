namespace PhoneConfig.Models
{
    /// <summary>
    /// The user settings of a phone that are kept beside its configuration. Language is the short
    /// code ("da", "en", ...).
    /// </summary>
    public class PhoneSettings
    {
        public string Language { get; set; }
        public string Timezone { get; set; }
        public string Ringer { get; set; }
        public bool Use24HourFormat { get; set; }
        public bool CallWaitting { get; set; }
        public bool ShowMissedCalls { get; set; }
    }
}
