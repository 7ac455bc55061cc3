using AutoMapper;
using ReleaseNotesWPF.Presentations;
using ReleaseSystem.Contracts.DTOs;

namespace ReleaseNotesWPF.Configurations
{
    /// <summary>
    /// AutoMapper profile between the release gateway's DTOs and the screen models, by member
    /// name. ObjectState and SoftwareName live only on the screen side; the view models set them.
    /// </summary>
    public class ReleaseNoteMappingConfiguration : Profile
    {
        public ReleaseNoteMappingConfiguration()
        {
            CreateMap<ReleaseNoteDTO, ReleaseNote>()
                .ForMember(x => x.ObjectState, opt => opt.Ignore())
                .ForMember(x => x.SoftwareName, opt => opt.Ignore())
                .ReverseMap();

            CreateMap<ReleaseWebhookDTO, ReleaseWebhook>()
                .ForMember(x => x.ObjectState, opt => opt.Ignore())
                .ForMember(x => x.SoftwareName, opt => opt.Ignore())
                .ReverseMap();

            CreateMap<SoftwareDTO, Software>()
                .ForMember(x => x.ObjectState, opt => opt.Ignore())
                .ReverseMap();
        }
    }
}
