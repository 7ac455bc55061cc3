/*
 * Declares asynchronous reads of a company's SIP extensions, with a showClosed flag, and of
 * simplified phone types, both returned as plain lists without a response wrapper.
 */
using ApiClients.SIPExtensionSystemAPI;
using Microsoft.Extensions.Configuration;
using SIPExtensionSystem.Contracts;
using SIPExtensionSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace ApiClients.SIPExtensionSystemAPI
{
    public interface ISIPExtensionSystemClient
    {
        Task<List<SIPExtensionDTO>> GetSIPExtensions(int companyId, bool showClosed);
        Task<List<PhoneTypeSimpleDTO>> GetPhoneTypesSimple();
    }
}
