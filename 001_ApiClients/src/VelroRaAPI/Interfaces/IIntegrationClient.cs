/*
 * Declares two read calls per wlOperatorId, returning an IntegrationCustomerDTO and an
 * IntegrationResellerProfileDTO.
 */
using CommonDTO;
using VelroRaSystem.Contracts.DTOs;

namespace ApiClients.VelroRaAPI.Interfaces;

public interface IIntegrationClient
{
    Task<ResponseDTO<IntegrationCustomerDTO>> GetResellerCustomer(int wlOperatorId);
    Task<ResponseDTO<IntegrationResellerProfileDTO>> GetResellerProfile(int wlOperatorId);
}
