/*
 * AutoMapper profile that defines conversions between the task service DTOs and the module's
 * models and presentation types. Each map is created with ReverseMap, so the opposite direction is
 * available too.
 */
using AutoMapper;
using TaskService.Contracts.DTOs;
using TaskSystem.Models;
using TaskSystem.Presentation;
using WpfControls.Layout;

namespace TaskSystem.Configurations
{
    public class TaskMappingConfiguration : Profile
    {
        public TaskMappingConfiguration()
        {
            // ObjectState is ignored, so it stays at its default when a DTO is mapped. The DTO's
            // name fields fill the plain Priority, Status and TaskGroup members, and CompanyId
            // fills Company.
            CreateMap<TaskLineSimpleDTO, TaskLineSimple>()
                .ForMember(x => x.ObjectState, opt => opt.Ignore())
                .ForMember(x => x.Priority, opt => opt.MapFrom(x => x.PriorityName))
                .ForMember(x => x.Status, opt => opt.MapFrom(x => x.StatusName))
                .ForMember(x => x.TaskGroup, opt => opt.MapFrom(x => x.TaskGroupName))
                .ForMember(x => x.CompanyName, opt => opt.MapFrom(x => x.CompanyName))
                .ForMember(x => x.EmployeeName, opt => opt.MapFrom(x => x.EmployeeName))
                .ForMember(x => x.Company, opt => opt.MapFrom(x => x.CompanyId)).ReverseMap();

            CreateMap<TaskLineDTO, TaskLine>()
                .ForMember(x => x.Company, opt => opt.MapFrom(x => x.CompanyId)).ReverseMap();

            CreateMap<TaskLine, TaskLineSimple>()
                .ForMember(x => x.IsAttachment, opt => opt.MapFrom(x => x.HasAttachment)).ReverseMap();

            CreateMap<TaskItem, TaskItemDTO>()
                .ForMember(x => x.TaskEmailInformation, opt => opt.MapFrom(x => x.EmailInformation))
                .ReverseMap();

            CreateMap<TaskUpdateResponseDTO, TaskUpdateResponse>()
                .ReverseMap();
        }
    }
}
