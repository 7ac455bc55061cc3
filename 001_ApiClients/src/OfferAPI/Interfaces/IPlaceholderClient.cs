/*
 * Declares asynchronous CRUD for PlaceholderDTO without operator scope, plus
 * GetPlaceholdersExample, which is keyed by operator, company and employee and returns key-value
 * string pairs.
 */
using CommonDTO;
using OfferSystem.Contracts.DTOs;

namespace ApiClients.OfferAPI.Interfaces;

public interface IPlaceholderClient
{
    Task<ResponseDTO<List<PlaceholderDTO>>> GetPlaceholders();
    Task<ResponseDTO<List<KeyValuePair<string, string>>>> GetPlaceholdersExample(int wlOperatorId, int companyId, int employeeId);
    Task<ResponseDTO<PlaceholderDTO>> CreatePlaceholder(PlaceholderDTO Placeholder);
    Task<ResponseDTO<PlaceholderDTO>> UpdatePlaceholder(PlaceholderDTO Placeholder);
    Task<ResponseDTO> DeletePlaceholder(int id);
}
