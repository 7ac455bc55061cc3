/*
 * Declares awaitable create, read, update and delete of phone connectors. None of these calls
 * takes a WL operator or company id, and deletion goes by connector id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using VelroRa.Presentations;
using VelroRaSystem.Contracts.DTOs;

namespace VelroRa.Interfaces.Services
{
    public interface IPhoneConnectorService
    {
        Task<ResponseDTO<List<PhoneConnector>>> GetPhoneConnectors();
        Task<ResponseDTO<PhoneConnector>> CreatePhoneConnector(PhoneConnector phoneConnector);
        Task<ResponseDTO<PhoneConnector>> UpdatePhoneConnector(PhoneConnector phoneConnector);
        Task<ResponseDTO> DeletePhoneConnector(int id);
    }
}
