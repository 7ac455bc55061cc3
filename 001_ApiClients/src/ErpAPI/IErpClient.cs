/*
 * Declares an asynchronous read of column formattings as a bare list with no ResponseDTO wrapper.
 */
using ErpService.Contracts.DTO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.ErpAPI
{
    public interface IErpClient
    {
        Task<List<JalvoTraColumnFormattingSimpleDTO>> GetColumnFormattingsSimple();
    }
}
