namespace Events
{
    /// <summary>Tells the view models that the user interface language changed.</summary>
    public class LanguageChanged
    {
        public LanguageChanged(string language)
        {
            Language = language;
        }

        public string Language { get; }
    }
}
