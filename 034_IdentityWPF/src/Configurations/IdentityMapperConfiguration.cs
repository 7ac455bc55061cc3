using AutoMapper;
using IdentityService.DTO;
using IdentityWPF.Presentations;

namespace IdentityWPF.Configurations
{
    /// <summary>
    /// Maps the identity service's DTOs to the grid rows and back by member name. The edit state
    /// and the looked-up names are the view models' business and are not mapped; the employee row
    /// is flattened from the employee and its company (Employee.Name to EmployeeName and so on).
    /// </summary>
    public class IdentityMapperConfiguration : Profile
    {
        public IdentityMapperConfiguration()
        {
            CreateMap<ClientSecretDTO, ClientSecret>()
                .ForMember(d => d.ObjectState, o => o.Ignore())
                .ReverseMap();

            CreateMap<ClientSecretFunctionDTO, ClientSecretFunction>()
                .ForMember(d => d.ObjectState, o => o.Ignore())
                .ForMember(d => d.ClientSecretName, o => o.Ignore())
                .ForMember(d => d.FunctionName, o => o.Ignore())
                .ReverseMap();

            CreateMap<EmployeeWithCompanyDTO, EmployeeWithCompany>();
        }
    }
}
