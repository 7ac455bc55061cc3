/*
 * Defines AutoMapper mappings between the lead module's presentation classes and the matching
 * contract DTOs, in both directions through ReverseMap.
 */
using AutoMapper;
using LeadSystem.Contracts.DTOs;
using Leads.Presentation;

namespace Leads.Configurations
{
    public class LeadMappingConfiguration : Profile
    {
        /// <summary>
        /// AutoMapper pairs members by name, so a property renamed on only one side of a pair is no
        /// longer copied by these maps.
        /// </summary>
        public LeadMappingConfiguration()
        {
            CreateMap<Campaign, CampaignDTO>().ReverseMap();
            CreateMap<CampaignHistory, CampaignHistoryDTO>().ReverseMap();
            CreateMap<Field, FieldDTO>().ReverseMap();
            CreateMap<FieldHistory, FieldHistoryDTO>().ReverseMap();
            CreateMap<LeadSyncLog, LeadSyncLogDTO>().ReverseMap();
            CreateMap<Lead, LeadDTO>().ReverseMap();
            CreateMap<LeadField, LeadFieldDTO>().ReverseMap();
            CreateMap<LeadHistory, LeadHistoryDTO>().ReverseMap();
            CreateMap<LeadFieldHistory, LeadFieldHistoryDTO>().ReverseMap();
            CreateMap<Consultant, ConsultantDTO>().ReverseMap();
            CreateMap<AppointmentStatus, AppointmentStatusDTO>().ReverseMap();
            CreateMap<AppointmentSyncLog, AppointmentSyncLogDTO>().ReverseMap();
            CreateMap<WhitelabelTenant, WhitelabelTenantDTO>().ReverseMap();
        }
    }
}
