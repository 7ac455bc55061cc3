/*
 * Declares asynchronous create, read, update and delete calls for PhoneConnectorDTO records,
 * addressed by their own integer id with no operator or company scope, with results wrapped in
 * ResponseDTO.
 */
using CommonDTO;
using VelroRaSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.VelroRaAPI.Interfaces
{
    public interface IPhoneConnectorClient
    {
        Task<ResponseDTO<List<PhoneConnectorDTO>>> GetPhoneConnectors();
        Task<ResponseDTO<PhoneConnectorDTO>> GetPhoneConnector(int id);
        Task<ResponseDTO<PhoneConnectorDTO>> CreatePhoneConnector(PhoneConnectorDTO phoneConnector);
        Task<ResponseDTO<PhoneConnectorDTO>> UpdatePhoneConnector(PhoneConnectorDTO phoneConnector);
        Task<ResponseDTO> DeletePhoneConnector(int id);
    }
}
