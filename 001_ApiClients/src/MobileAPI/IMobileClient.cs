/*
 * Declares two asynchronous reads of MobileSimpleDTO lists for a company, a plain one and a
 * WithClosed variant.
 */
using CommonDTO;
using Mobiles.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.MobileAPI
{
    public interface IMobileClient
    {
        Task<List<MobileSimpleDTO>> GetMobilesSimple(int companyId);
        Task<List<MobileSimpleDTO>> GetMobilesSimpleWithClosed(int companyId);
    }
}
