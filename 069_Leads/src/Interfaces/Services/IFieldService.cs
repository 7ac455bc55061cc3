/*
 * Reads an operator's fields and the change history of a single field, asynchronously.
 */
using CommonDTO;
using Leads.Presentation;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Leads.Interfaces.Services
{
    public interface IFieldService
    {
        Task<ResponseDTO<List<Field>>> GetFields(int wlOperatorId);
        Task<ResponseDTO<List<FieldHistory>>> GetFieldHistories(int wlOperatorId, int fieldId);
    }
}
