using AutoMapper;
using ContactService.Contracts.DTOs;
using MobileNumberOthersWPF.Presentations;

namespace MobileNumberOthersWPF.Configurations
{
    /// <summary>
    /// AutoMapper profile between the contact service DTO and the screen row. The row calls the
    /// company Company; ObjectState, the employee list and the shown employee name live only on
    /// the screen side.
    /// </summary>
    public class MobileNumberOtherMapping : Profile
    {
        public MobileNumberOtherMapping()
        {
            CreateMap<MobileNumberOtherDTO, MobileNumberOther>()
                .ForMember(x => x.Company, opt => opt.MapFrom(s => s.CompanyId))
                .ForMember(x => x.ObjectState, opt => opt.Ignore())
                .ForMember(x => x.Employees, opt => opt.Ignore())
                .ForMember(x => x.EmployeeName, opt => opt.Ignore())
                .ReverseMap()
                .ForMember(x => x.CompanyId, opt => opt.MapFrom(s => s.Company));
        }
    }
}
