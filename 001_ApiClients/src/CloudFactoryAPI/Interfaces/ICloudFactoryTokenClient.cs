/*
 * Contract for reading, creating, updating and deleting one Cloud Factory token per wlOperatorId.
 * Reads and writes return the token in a ResponseDTO, possibly null; deletion returns a plain
 * ResponseDTO.
 */
using CloudFactorySystem.Contracts.DTOs;
using CommonDTO;

namespace ApiClients.CloudFactoryAPI.Interfaces;

public interface ICloudFactoryTokenClient
{
    public Task<ResponseDTO<CloudFactoryTokenDTO?>> GetCloudFactoryToken(int wlOperatorId);
    public Task<ResponseDTO<CloudFactoryTokenDTO?>> CreateCloudFactoryToken(int wlOperatorId, CloudFactoryTokenDTO cloudFactoryToken);
    public Task<ResponseDTO<CloudFactoryTokenDTO?>> UpdateCloudFactoryToken(int wlOperatorId, CloudFactoryTokenDTO cloudFactoryToken);
    public Task<ResponseDTO> DeleteCloudFactoryToken(int wlOperatorId);
}
