using AutoMapper;
using ContactService.Contracts.DTOs;
using SpeedDialsWPF.Presentations;

namespace SpeedDialsWPF.Configurations
{
    /// <summary>
    /// AutoMapper profile between the contact service DTOs and the screen models. ObjectState and
    /// the combo box lists live only on the screen side; history rows are read only.
    /// </summary>
    public class SpeedDialMapping : Profile
    {
        public SpeedDialMapping()
        {
            CreateMap<SpeedDialDTO, SpeedDial>()
                .ForMember(x => x.ObjectState, opt => opt.Ignore())
                .ForMember(x => x.PhoneBooks, opt => opt.Ignore())
                .ReverseMap();

            CreateMap<SpeedDialPhoneBookDTO, SpeedDialPhoneBook>()
                .ForMember(x => x.ObjectState, opt => opt.Ignore())
                .ReverseMap();

            CreateMap<SpeedDialPhoneBookExtensionDTO, SpeedDialPhoneBookExtension>()
                .ForMember(x => x.ObjectState, opt => opt.Ignore())
                .ForMember(x => x.PhoneBooks, opt => opt.Ignore())
                .ForMember(x => x.SIPExtensions, opt => opt.Ignore())
                .ReverseMap();

            CreateMap<SpeedDialHistoryDTO, SpeedDialHistory>();
            CreateMap<SpeedDialPhoneBookHistoryDTO, SpeedDialPhoneBookHistory>();
            CreateMap<SpeedDialPhoneBookExtensionHistoryDTO, SpeedDialPhoneBookExtensionHistory>();
        }
    }
}
