/*
 * Declares a public converter class with no members or behavior of its own.
 */
using Translations;

namespace NumberCentral.Converters
{
    public class StringTranslationConverter
    {
    }
}
