/*
 * Declares asynchronous reads of fields and of one field's history for a wlOperatorId.
 */
using CommonDTO;
using LeadSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.LeadAPI.Interfaces
{
	public interface IFieldClient
	{
		Task<ResponseDTO<List<FieldDTO>>> GetFields(int wlOperatorId);
		Task<ResponseDTO<List<FieldHistoryDTO>>> GetHistories(int wlOperatorId, int fieldId);
	}
}
