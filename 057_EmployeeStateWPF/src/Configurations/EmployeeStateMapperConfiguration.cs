using AutoMapper;
using EmployeeStateSystem.Contracts.DTOs;
using EmployeeStateWPF.Presentations;

namespace EmployeeStateWPF.Configurations
{
    /// <summary>
    /// Maps the employee state system's DTOs to the presentation rows by member name. Names,
    /// state texts and the closed flag are looked up by the list view models, not mapped.
    /// </summary>
    public class EmployeeStateMapperConfiguration : Profile
    {
        public EmployeeStateMapperConfiguration()
        {
            CreateMap<EmployeeStateSimpleDTO, EmployeeState>()
                .ForMember(d => d.Id, o => o.Ignore())
                .ForMember(d => d.EmployeeName, o => o.Ignore())
                .ForMember(d => d.State, o => o.Ignore())
                .ForMember(d => d.EmployeeClosed, o => o.Ignore());

            CreateMap<ScheduleSimpleDTO, EmployeeSchedule>()
                .ForMember(d => d.EmployeeName, o => o.Ignore())
                .ForMember(d => d.StartState, o => o.Ignore())
                .ForMember(d => d.EndState, o => o.Ignore())
                .ForMember(d => d.IsExpanded, o => o.Ignore())
                .ForMember(d => d.EmployeeClosed, o => o.Ignore());
            CreateMap<SchedulePhoneActionSimpleDTO, SchedulePhoneAction>();
            CreateMap<ScheduleRecurrenceSimpleDTO, ScheduleRecurrence>();
        }
    }
}
