using AutoMapper;
using NumberCentral.Contracts.DTO;
using NumberCentral.Presentations;

namespace NumberCentral.Configuration
{
    /// <summary>
    /// Maps the WL configuration between its transfer form and the grid row by member name. The row
    /// state and the display names (operator, company) are set by the screens, not mapped.
    /// </summary>
    public class NumberCentralMapperConfiguration : Profile
    {
        public NumberCentralMapperConfiguration()
        {
            CreateMap<WLConfigDTO, WLConfig>()
                .ForMember(d => d.ObjectState, o => o.Ignore())
                .ForMember(d => d.WLOperatorName, o => o.Ignore())
                .ForMember(d => d.SmartwatchNumbersCompanyName, o => o.Ignore());
            CreateMap<WLConfig, WLConfigDTO>();
        }
    }
}
