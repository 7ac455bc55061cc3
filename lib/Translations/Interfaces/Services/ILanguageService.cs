using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using TranslationsService.Contracts.DTOs;

namespace Translations.Interfaces.Services
{
    public interface ILanguageService
    {
        /// <summary>
        /// The languages of the translation service; with onlyActive, only those offered to users.
        /// </summary>
        Task<ResponseDTO<List<LanguageDTO>>> GetLanguages(bool onlyActive);
    }
}
