/*
 * Moves communication-area template data between the repository and CommunicationAreaTemplate
 * models, scoped by operator id. Read, create and update each await the repository. If Success is
 * false they return a response holding only the errors; otherwise they wrap the returned data in a
 * new CommunicationAreaTemplate. Create and update hand the model itself to the repository. Delete
 * returns the repository's response as it is.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using CommonDTO;
using CustomerContracts.Contracts.DTOs;
using System.Linq;
using CustomerContracts.Model;
using CustomerContracts.Repositories;

namespace CustomerContracts.Services
{   
    public class TemplateService: ITemplateService
    {
        private readonly ITemplateRepository templateRepository;
        public TemplateService(ITemplateRepository templateRepository)
        {
            this.templateRepository = templateRepository;
        }

        public async Task<ResponseDTO<List<CommunicationAreaTemplate>>> GetTemplates(int wlOperatorId)
        {
            var response = await templateRepository.GetTemplates(wlOperatorId);
            if (!response.Success) return new ResponseDTO<List<CommunicationAreaTemplate>>(response.Errors);
            // Builds one template per returned item, in repository order. If a successful response
            // had null Data, Select would throw ArgumentNullException.
            return new ResponseDTO<List<CommunicationAreaTemplate>>(response.Data.Select(x => new CommunicationAreaTemplate(x)).ToList());
        }

        public async Task<ResponseDTO<CommunicationAreaTemplate>> GetTemplate(int wlOperatorId, int id)
        {
            var response = await templateRepository.GetTemplate(wlOperatorId, id);
            if (!response.Success) return new ResponseDTO<CommunicationAreaTemplate>(response.Errors);
            // The model is built from the data the repository returned, not from the id that was
            // passed in.
            return new ResponseDTO<CommunicationAreaTemplate>(new CommunicationAreaTemplate(response.Data));
        }

        public async Task<ResponseDTO<CommunicationAreaTemplate>> CreateTemplate(CommunicationAreaTemplate template)
        {
            var response = await templateRepository.CreateTemplate(template);
            if (!response.Success) return new ResponseDTO<CommunicationAreaTemplate>(response.Errors);
            // The result wraps what the repository sent back, so its fields follow the response
            // wherever that differs from the template passed in.
            return new ResponseDTO<CommunicationAreaTemplate>(new CommunicationAreaTemplate(response.Data));
        }

        public async Task<ResponseDTO<CommunicationAreaTemplate>> UpdateTemplate(CommunicationAreaTemplate template)
        {
            var response = await templateRepository.UpdateTemplate(template);
            if (!response.Success) return new ResponseDTO<CommunicationAreaTemplate>(response.Errors);
            // Same rule as creation: the returned model reflects the repository's data after the
            // update.
            return new ResponseDTO<CommunicationAreaTemplate>(new CommunicationAreaTemplate(response.Data));
        }

        public async Task<ResponseDTO> DeleteTemplate(int wlOperatorId, int id)
        {
            // Nothing is converted; success and errors come straight from the repository.
            return await templateRepository.DeleteTemplate(wlOperatorId, id);
        }
    }
}
