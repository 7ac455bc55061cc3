namespace jalvoTra.Repositories.Interfaces
{
    /// <summary>
    /// The translation of a text key in the current language.
    /// </summary>
    public interface ITranslationRepository
    {
        string GetValue(string key);
    }
}
