/*
 * Maps ContactPersonDTO to ContactPerson and back, via ReverseMap, for ContactPersonService's
 * conversions.
 */
using AutoMapper;
using CompanyService.Contracts.DTOs;
using CompanyWPF.Presentation;

namespace EconomicWPF.Configuration
{
    public class CompanyMapperConfiguration : Profile
    {
        public CompanyMapperConfiguration()
        {
            CreateMap<ContactPersonDTO, ContactPerson>().ReverseMap();
        }
    }
}
