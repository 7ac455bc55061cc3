/*
 * Declares asynchronous reads of one document, by documentID, wloperatorID and language, and of
 * the standard texts.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ErpService.Contracts.DTO;

namespace ApiClients.ErpDocumentAPI
{
    public interface IErpDocumentClient
    {
        Task<ERPDocumentDTO> GetERPDocument(int documentID, int wloperatorID, string language);
        Task<List<StandardTextDTO>> GetStandardTexts();
    }
}
