using AutoMapper;
using MobileCIDPlanner.Presentations;
using MobileScheduleService.Contracts.DTOs;

namespace MobileCIDPlanner.Configurations
{
    /// <summary>
    /// Maps schedules between the service DTO and the presentation model by member name. The
    /// lookup and edit helpers of the presentation model are filled by the list view model.
    /// </summary>
    public class MobileCIDMapper : Profile
    {
        public MobileCIDMapper()
        {
            CreateMap<MobileScheduleDTO, MobileSchedule>()
                .ForMember(d => d.ObjectState, o => o.Ignore())
                .ForMember(d => d.Mobiles, o => o.Ignore())
                .ForMember(d => d.MobileNumber, o => o.Ignore())
                .ForMember(d => d.StartTimeFormatted, o => o.Ignore());
            CreateMap<MobileSchedule, MobileScheduleDTO>();
        }
    }
}
