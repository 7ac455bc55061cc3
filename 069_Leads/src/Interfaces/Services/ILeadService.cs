/*
 * Declares lead calls scoped by whitelabel operator id: list all leads, get one lead or its
 * history, and update a batch, with the leads coming back in the response.
 */
using CommonDTO;
using Leads.Presentation;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Leads.Interfaces.Services
{
    public interface ILeadService
    {
        Task<ResponseDTO<List<Lead>>> GetLeads(int wlOperatorId);
        Task<ResponseDTO<Lead>> GetLead(int wlOperatorId, int leadId);
        Task<ResponseDTO<List<LeadHistory>>> GetLeadHistories(int wlOperatorId, int leadId);
        Task<ResponseDTO<List<Lead>>> UpdateLeads(int wlOperatorId, List<Lead> leads);
    }
}
