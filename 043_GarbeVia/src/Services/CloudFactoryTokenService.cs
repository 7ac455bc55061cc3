/*
 * Every method makes exactly one client call keyed by the operator id and wraps the outcome in a
 * new response, so callers never receive the client's own response object. On success the returned
 * model is a new instance mapped from the data, not the one passed to create or update. The
 * caller's model is only read for mapping and never changed here.
 */
using ApiClients.CloudFactoryAPI.Interfaces;
using AutoMapper;
using CloudFactorySystem.Contracts.DTOs;
using CommonDTO;
using GarbeVia.Interfaces.Services;
using GarbeVia.Presentations;
using System.Threading.Tasks;

namespace GarbeVia.Services;

/// <summary>
/// Converts between the screen's CloudFactoryToken and the wire DTO with AutoMapper in both
/// directions; a failed response passes its errors on unmapped.
/// </summary>
public class CloudFactoryTokenService : ICloudFactoryTokenService
{
    private readonly ICloudFactoryTokenClient client;
    private readonly IMapper mapper;

    public CloudFactoryTokenService(ICloudFactoryTokenClient client, IMapper mapper)
    {
        this.client = client;
        this.mapper = mapper;
    }

    public async Task<ResponseDTO<CloudFactoryToken>> GetCloudFactoryToken(int wlOperatorId)
    {
        var response = await client.GetCloudFactoryToken(wlOperatorId);
        if (!response.Success)
        {
            return new ResponseDTO<CloudFactoryToken>(response.Errors);
        }

        return new ResponseDTO<CloudFactoryToken>(mapper.Map<CloudFactoryToken>(response.Data));
    }

    public async Task<ResponseDTO<CloudFactoryToken>> CreateCloudFactoryToken(int wlOperatorId, CloudFactoryToken cloudFactoryToken)
    {
        // The DTO is built before the call, so a mapping failure throws here before anything is
        // sent.
        var response = await client.CreateCloudFactoryToken(wlOperatorId, mapper.Map<CloudFactoryTokenDTO>(cloudFactoryToken));
        if (!response.Success)
        {
            return new ResponseDTO<CloudFactoryToken>(response.Errors);
        }

        return new ResponseDTO<CloudFactoryToken>(mapper.Map<CloudFactoryToken>(response.Data));
    }

    public async Task<ResponseDTO<CloudFactoryToken>> UpdateCloudFactoryToken(int wlOperatorId, CloudFactoryToken cloudFactoryToken)
    {
        // Update uses the same shape as create; only the client method differs, and the operator
        // id is passed alongside the mapped token.
        var response = await client.UpdateCloudFactoryToken(wlOperatorId, mapper.Map<CloudFactoryTokenDTO>(cloudFactoryToken));
        if (!response.Success)
        {
            return new ResponseDTO<CloudFactoryToken>(response.Errors);
        }

        return new ResponseDTO<CloudFactoryToken>(mapper.Map<CloudFactoryToken>(response.Data));
    }
}
