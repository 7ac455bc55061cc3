namespace Events
{
    /// <summary>Tells the view models the name of the Telerik theme now in use.</summary>
    public class ThemeChangedEvent
    {
        public string TelerikThemeName { get; set; }
    }
}
