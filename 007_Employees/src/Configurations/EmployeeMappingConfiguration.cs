/*
 * Registers AutoMapper maps between service DTOs and the Employees presentation models. Most maps
 * are two-way through ReverseMap, so one profile serves both reading from the services and writing
 * back to them. Maps whose members match by name are declared bare. The rest ignore members that
 * exist only on the presentation side, or name the source member where the names differ. Any
 * member left neither matched nor ignored would be reported if the configuration is validated.
 */
using AutoMapper;
using ErpService.Contracts.DTO;
using IdentityService.DTO;
using Employees.Presentations;
using System.Windows.Controls;
using Employees.Presentations.Dialog;

namespace Employees.Configurations
{
    public class EmployeeMappingConfiguration : Profile
    {
        public EmployeeMappingConfiguration()
        {

            // A bare map relies on AutoMapper matching members by identical names in both
            // directions, so renaming a property on only one side silently drops that value.
            CreateMap<EventDTO, Employees.Presentations.Event>()
                .ReverseMap();

            CreateMap<TaskService.Contracts.DTOs.TaskGroupDTO, Employees.Presentations.TaskGroup>()
                .ReverseMap();


            CreateMap<TaskService.Contracts.DTOs.TaskSetupDTO, Employees.Presentations.TaskSetup>()
                .ReverseMap();

            CreateMap<ErpService.Contracts.DTO.CompanyDTO, Employees.Presentations.Company>()
                .ReverseMap();

            CreateMap<EmployeeService.Contracts.DTOs.CompanyLocationDTO, Employees.Presentations.CompanyLocation>()
                .ReverseMap();

            CreateMap<EmployeeService.Contracts.DTOs.EmployeeCompanyLocationDTO, Employees.Presentations.EmployeeCompanyLocation>()
                .ReverseMap();

            CreateMap<ErpService.Contracts.DTO.DepartmentDTO, Employees.Presentations.Department>()
                .ReverseMap();

            CreateMap<EmployeeService.Contracts.DTOs.EmployeeDTO, Employees.Presentations.Employee>()
               .ReverseMap();

            // Used exists only on WLOperators, so the mapper ignores it and leaves it at its
            // current value when mapping from WLOperatorDTO.
            CreateMap<WLOperatorDTO, WLOperators>()
                .ForMember(x => x.Used, opt => opt.Ignore()).ReverseMap();

            // Name is ignored on this follower map and the two below it, so the mapper never fills
            // it from the DTO side.
            CreateMap<EmployeeService.Contracts.DTOs.EmployeeTaskFollowerDTO, Employees.Presentations.EmployeeTaskFollowers>()
                .ForMember(x => x.Name, opt => opt.Ignore()).ReverseMap();

            CreateMap<EmployeeService.Contracts.DTOs.EmployeeTaskGroupFollowerDTO, Employees.Presentations.TaskGroupFollower>()
                .ForMember(x => x.Name, opt => opt.Ignore()).ReverseMap();

            CreateMap<EmployeeService.Contracts.DTOs.EmployeeCompanyFollowerDTO, Employees.Presentations.CompanyFollowers>()
                .ForMember(x => x.Name, opt => opt.Ignore()).ReverseMap();


            // The names differ on the two sides (ID to EmployeeId, Login to Username, Closed to
            // CLosed), and WLName comes from the nested Company.Name. ForPath records these as
            // paths, so ReverseMap can write the values back the opposite way.
            CreateMap<IdentityService.DTO.EmployeeDTO, Employees.Presentations.EmployeeInformation>()
                .ForPath(x => x.EmployeeId, opt => opt.MapFrom(x => x.ID))
                .ForPath(x => x.Username, opt => opt.MapFrom(x => x.Login))
                .ForPath(x => x.WLName, opt => opt.MapFrom(x => x.Company.Name))
                .ForPath(x => x.AccessLevel, opt => opt.MapFrom(x => x.AccessLevel))
                .ForPath(x => x.CLosed, opt => opt.MapFrom(x => x.Closed))
                .ReverseMap();

            // SendEmail, SendSMS and Handled are ignored, so mapping an Employee into EmployeeInfo
            // leaves them at their existing or default values.
            CreateMap<Presentations.Employee, EmployeeInfo>()
                .ForPath(x => x.Phone, opt => opt.MapFrom(x => x.Phone))
                .ForMember(x => x.SendEmail, opt => opt.Ignore())
                .ForMember(x => x.SendSMS, opt => opt.Ignore())
                .ForMember(x => x.Handled, opt => opt.Ignore())
                .ReverseMap();

            // CompanyLocation also has a map from the EmployeeService DTO above. This one is for
            // the CompanyService DTO, with Id renamed to ID; AutoMapper chooses between the two by
            // source type.
            CreateMap<CompanyService.Contracts.DTOs.CompanyLocationDTO, Employees.Presentations.CompanyLocation>()
               .ForPath(x => x.ID, opt => opt.MapFrom(x => x.Id))
               .ReverseMap();

        }
    }
}
