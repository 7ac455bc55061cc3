/*
 * Holds one keyword's translation for a language and web site, plus an auto-translated flag and
 * who created or last edited it.
 */
using System;

namespace TranslationsService.Contracts.DTOs
{
    public class TranslationDTO
    {
        public int Id { get; set; }
        public string Language { get; set; }
        public string WebSite { get; set; }
        public string Keyword { get; set; }
        public string Translation { get; set; }

        public bool IsAutoTranslated { get; set; }
        /// <summary>
        /// Nullable, so either timestamp may be absent.
        /// </summary>
        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }

    }
}
