/*
 * Sits between the view model and ContactPersonRepository, and converts data with AutoMapper in
 * both directions. Outgoing presentation ContactPerson lists become ContactPersonDTO lists, and
 * reply data is mapped back into new ContactPerson objects. On failure, only the Errors are copied
 * into a new response, so callers never see reply Data mapped in that case.
 */
using AutoMapper;
using CommonDTO;
using CompanyWPF.Interfaces.Repositories;
using CompanyWPF.Interfaces.Services;
using CompanyWPF.Presentation;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CompanyService.Contracts.DTOs;

namespace CompanyWPF.Services
{
    public class ContactPersonService : IContactPersonService
    {
        private readonly IContactPersonRepository repository;
        private readonly IMapper mapper;
        public ContactPersonService(IContactPersonRepository repository, IMapper mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<ContactPerson>>> GetContactPersons(int companyId)
        {
            var response = await repository.GetContactPersons(companyId);
            // On failure, Data is not mapped, and the new response carries only the repository's
            // errors.
            if (!response.Success)
            {
                return new ResponseDTO<List<ContactPerson>>(response.Errors);
            }

            // Map creates new ContactPerson objects; the caller sets their ObjectState afterwards.
            return new ResponseDTO<List<ContactPerson>>(mapper.Map<List<ContactPerson>>(response.Data));
        }

        public async Task<ResponseDTO<List<ContactPerson>>> CreateContactPersons(int companyId, List<ContactPerson> contactPersons)
        {
            // The caller's objects are mapped to DTOs for sending and are not updated in place.
            // The saved rows come back as new instances in Data.
            var response = await repository.CreateContactPersons(companyId, mapper.Map<List<ContactPersonDTO>>(contactPersons));
            if (!response.Success)
            {
                return new ResponseDTO<List<ContactPerson>>(response.Errors);
            }

            return new ResponseDTO<List<ContactPerson>>(mapper.Map<List<ContactPerson>>(response.Data));
        }

        public async Task<ResponseDTO<List<ContactPerson>>> UpdateContactPersons(int companyId, List<ContactPerson> contactPersons)
        {
            var response = await repository.UpdateContactPersons(companyId, mapper.Map<List<ContactPersonDTO>>(contactPersons));
            if (!response.Success)
            {
                return new ResponseDTO<List<ContactPerson>>(response.Errors);
            }

            return new ResponseDTO<List<ContactPerson>>(mapper.Map<List<ContactPerson>>(response.Data));
        }

        /// <summary>
        /// Passed through unchanged, since a delete reply has no data to map.
        /// </summary>
        public async Task<ResponseDTO> DeleteContactPerson(int companyId, int id)
        {
            return await repository.DeleteContactPerson(companyId, id);
        }
    }
}
