/*
 * Defines an AutoMapper profile that maps EmployeeCompanyDTO to the presentation EmployeeCompany
 * and back.
 */
using AutoMapper;
using EmployeeCompanyAccess.Presentation;
using CompanyService.Contracts.DTOs;

namespace EmployeeCompanyAccess.Configurations;

public class EmployeeCompanyAccessMappingConfiguration : Profile
{
    public EmployeeCompanyAccessMappingConfiguration()
    {
        CreateMap<EmployeeCompanyDTO, EmployeeCompany>().ReverseMap();
    }
}
