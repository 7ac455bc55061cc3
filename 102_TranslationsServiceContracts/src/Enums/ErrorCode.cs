/*
 * Numbers the error kinds; zero is UNKNOWN, the enum's default value.
 */
namespace TranslationsService.Contracts.Enums
{
    public enum ErrorCode
    {
        UNKNOWN = 0,
        LANGUAGE_NOTFOUND = 1,
        TRANSLATION_NOTFOUND = 2,
        TRANSLATION_EXISTS = 3
    }
}
