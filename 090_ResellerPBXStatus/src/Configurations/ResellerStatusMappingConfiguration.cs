namespace ResellerPBXStatus.Configurations
{
    #region using

    using AutoMapper;

    using ResellerPBXStatus.Presentations;

    using ResellerSystem.Contracts.DTOs;

    #endregion

    /// <summary>
    /// Maps the reseller system's DTOs to the presentation rows and back by member name. The
    /// employee name and the row state are kept by the view models, not mapped.
    /// </summary>
    public class ResellerStatusMappingConfiguration : Profile
    {
        public ResellerStatusMappingConfiguration()
        {
            CreateMap<ResellerMobileDTO, ResellerMobile>()
                .ForMember(d => d.EmployeeName, o => o.Ignore())
                .ForMember(d => d.ObjectState, o => o.Ignore());
            CreateMap<ResellerMobile, ResellerMobileDTO>();

            CreateMap<LorvaNoCallLogDTO, LorvaNoCallLog>();
        }
    }
}
