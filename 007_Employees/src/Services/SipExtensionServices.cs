/*
 * Passes SIP extension lookups and updates through to the SIP extension client, returning the
 * client's DTOs unmapped. On failure each method returns a new envelope holding only the client's
 * Errors; on success, a new envelope holding the client's Data. Other fields of the client
 * response are therefore not carried over.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using Employees.Repositories.Interfaces;
using Employees.Services.Interfaces;
using SIPExtensionSystem.Contracts.DTOs;

namespace Employees.Services
{
    public class SipExtensionServices : ISipExtensionServices
    {
        private readonly ISipExtensionClient _ipExtensionClient;
        private readonly AutoMapper.IMapper mapper;
        public SipExtensionServices(ISipExtensionClient sipExtensionClient)
        {
            _ipExtensionClient = sipExtensionClient;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<SIPExtensionDTO>>> GetSipExtensionsWithOutEmployees(int companyID)
        {
            var response = await _ipExtensionClient.GetSipExtensionsWithOutEmployees(companyID);
            if (!response.Success)
            {
                return new ResponseDTO<List<SIPExtensionDTO>>(response.Errors);
            }
            return new ResponseDTO<List<SIPExtensionDTO>>(response.Data);
        }

        /// <summary>
        /// Callers receive the extension returned by the client, not the argument they passed.
        /// </summary>
        public async Task<ResponseDTO<SIPExtensionDTO>> UpdateSIPExtension(SIPExtensionDTO sipExtension)
        {
            var response = await _ipExtensionClient.UpdateSIPExtension(sipExtension);
            if (!response.Success)
            {
                return new ResponseDTO<SIPExtensionDTO>(response.Errors);
            }
            return new ResponseDTO<SIPExtensionDTO>(response.Data);
        }
    }
}
