using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using Translations.Interfaces;
using Translations.Interfaces.Services;
using TranslationsService.Contracts.DTOs;

namespace Translations
{
    /// <summary>
    /// Loads a language's texts from the translation service into Translation.
    /// </summary>
    public class TranslationHandler : ITranslationHandler
    {
        private readonly ITranslationService translationService;

        public TranslationHandler(ITranslationService translationService)
        {
            this.translationService = translationService;
        }

        public async Task LoadTranslations(string language)
        {
            ResponseDTO<List<TranslationSimpleDTO>> response;
            try
            {
                response = await translationService.GetTranslations(language);
            }
            catch (Exception)
            {
                // Unreachable service or unreadable answer: the program goes on with the texts it
                // has (or the English keys), as when the service answers with errors.
                return;
            }

            if (response == null || !response.Success || response.Data == null)
            {
                return;
            }

            // A keyword listed twice keeps its last text.
            Dictionary<string, string> texts = new Dictionary<string, string>();
            foreach (TranslationSimpleDTO item in response.Data)
            {
                if (item?.Keyword != null)
                {
                    texts[item.Keyword] = item.Translation;
                }
            }

            // The texts are in place before the language changes, so LanguageChangedEvent
            // handlers already see them.
            Translation.SetTexts(language, texts);
            Translation.CurrentLanguage = language;
        }
    }
}
