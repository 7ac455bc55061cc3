using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using TranslationsService.Contracts.DTOs;

namespace Translations.Interfaces.Services
{
    public interface ITranslationService
    {
        /// <summary>
        /// All texts of one language from the translation service.
        /// </summary>
        Task<ResponseDTO<List<TranslationSimpleDTO>>> GetTranslations(string language);
    }
}
