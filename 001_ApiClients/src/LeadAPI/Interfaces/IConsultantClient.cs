/*
 * Declares asynchronous create, read, update and delete of consultants, each scoped to a
 * wlOperatorId.
 */
using CommonDTO;
using LeadSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.LeadAPI.Interfaces
{
	public interface IConsultantClient
	{
		Task<ResponseDTO<List<ConsultantDTO>>> GetConsultants(int wlOperatorId);
		Task<ResponseDTO<ConsultantDTO>> CreateConsultant(int wlOperatorId, ConsultantDTO consultant);
		Task<ResponseDTO<ConsultantDTO>> UpdateConsultant(int wlOperatorId, ConsultantDTO consultant);
		/// <summary>
		/// Deletion takes the consultant's int id and returns a plain ResponseDTO.
		/// </summary>
		Task<ResponseDTO> DeleteConsultant(int wlOperatorId, int id);
	}
}
