/*
 * Holds a keyword's translation with its language and id, but no web site or edit details.
 */
namespace TranslationsService.Contracts.DTOs
{
    public class TranslationSimpleDTO
    {
        public int Id { get; set; }
        public string Langauge { get; set; }
        public string Keyword { get; set; }
        public string Translation { get; set; }
    }
}
