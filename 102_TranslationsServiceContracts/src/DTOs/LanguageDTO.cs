namespace TranslationsService.Contracts.DTOs
{
    /// <summary>
    /// A language the translation service offers; ShortName is the code that translations are
    /// stored and requested under (for example "da").
    /// </summary>
    public class LanguageDTO
    {
        public string Name { get; set; }
        public string ShortName { get; set; }
        /// <summary>
        /// The flag picture as image file bytes; null when the language has none.
        /// </summary>
        public byte[] Image { get; set; }
    }
}
