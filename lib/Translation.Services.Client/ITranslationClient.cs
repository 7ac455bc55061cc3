namespace Translation.Services.Client
{
    /// <summary>
    /// The translation client handed to the OCH view models with their other services. None of
    /// them translates through it, so it has no members.
    /// </summary>
    public interface ITranslationClient
    {
    }
}
