/*
 * Defines AutoMapper conversions between the service DTOs and the presentation models, turning the
 * numeric extension into text and back.
 */
using System;
using AutoMapper;
using SwitchBox.Presentation;

namespace SwitchBox.Configurations
{
    public class SwitchBoxMappingConfiguration : Profile
    {
        public SwitchBoxMappingConfiguration()
        {
            // Math.Round uses its default midpoint-to-even rule, so 7.5 becomes "8" and 8.5 also
            // becomes "8".
            CreateMap<Communicator.Services.DTO.SwitchBox, SwitchBoxModel>()
                .ForMember(x => x.Extension,
                    opt => opt.MapFrom(x => Math.Round(x.Extension).ToString()));

            // decimal.Parse throws on text that is not a number, so a non-numeric Extension makes
            // this mapping fail.
            CreateMap<SwitchBoxModel, Communicator.Services.DTO.SwitchBox>()
               .ForMember(x => x.Extension,
                    opt => opt.MapFrom(x => decimal.Parse(x.Extension)));
            
            CreateMap<Communicator.Services.DTO.SwitchBoxExtension, SwitchBoxExtensionModel>()
               .ReverseMap();
        }
    }
}
