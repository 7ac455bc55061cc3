/*
 * Declares lead field calls scoped by whitelabel operator id and lead id: read a lead's fields,
 * read one field's history, or update the fields from a Lead.
 */
using CommonDTO;
using Leads.Presentation;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Leads.Interfaces.Services
{
    public interface ILeadFieldService
    {
        Task<ResponseDTO<List<LeadField>>> GetLeadFields(int wlOperatorId, int leadId);
        Task<ResponseDTO<List<LeadFieldHistory>>> GetHistories(int wlOperatorId, int leadId, int fieldId);
        Task<ResponseDTO<List<LeadField>>> UpdateLeads(int wlOperatorId, int leadId, Lead lead);
    }
}
