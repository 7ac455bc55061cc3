/*
 * Declares asynchronous CRUD for CustomPlaceholderDTO, scoped by wlOperatorId for listing and
 * deletion; create and update receive only the DTO, with no separate operator argument.
 */
using CommonDTO;
using OfferSystem.Contracts.DTOs;

namespace ApiClients.OfferAPI.Interfaces;

public interface ICustomPlaceholderClient
{
    Task<ResponseDTO<List<CustomPlaceholderDTO>>> GetCustomPlaceholders(int wlOperatorId);
    Task<ResponseDTO<CustomPlaceholderDTO>> CreateCustomPlaceholder(CustomPlaceholderDTO CustomPlaceholder);
    Task<ResponseDTO<CustomPlaceholderDTO>> UpdateCustomPlaceholder(CustomPlaceholderDTO CustomPlaceholder);
    Task<ResponseDTO> DeleteCustomPlaceholder(int wlOperatorId, int id);
}
