using AutoMapper;
using DDI.Presentation;
using static ApiClients.DDIAPI.DDIClient;

namespace DDI.Configuration
{
    /// <summary>
    /// AutoMapper profile between the DDI client's DTOs and the grid rows. The lookup lists, the
    /// state and the shown names live only on the row; history rows are read only.
    /// </summary>
    public class DDIMappingConfiguration : Profile
    {
        public DDIMappingConfiguration()
        {
            CreateMap<DDIDTO, DisplayDDI>()
                .ForMember(x => x.ObjectState, opt => opt.Ignore())
                .ForMember(x => x.PortingStatus, opt => opt.Ignore())
                .ForMember(x => x.Companies, opt => opt.Ignore())
                .ForMember(x => x.Employees, opt => opt.Ignore())
                .ForMember(x => x.CompanyLocations, opt => opt.Ignore())
                .ReverseMap();

            CreateMap<DDIHistoryDTO, DDIHistory>()
                .ForMember(x => x.DDIId, opt => opt.MapFrom(s => s.TableRowID ?? 0))
                .ForMember(x => x.LastEdit, opt => opt.MapFrom(s => s.Lastedit ?? default));
        }
    }
}
