/*
 * Declares GetConnectedClients, which returns a bare list with no ResponseDTO envelope.
 */
using SelnoNex.Contracts.DTOs;

namespace ApiClients.SelnoNexAPI;
public interface ISelnoNexClient
{
    Task<List<ConnectedClientDTO>> GetConnectedClients(int wlOperatorId, int companyId);
}
