/*
 * Builds the AutoMapper profile that converts between the statistics presentation rows and their
 * transfer objects. Every map calls ReverseMap, so each pair converts in both directions whichever
 * side is written as the source. Members are matched by name except where ForMember says
 * otherwise.
 */
using Statistics.Presentations;
using AutoMapper;
using Statistics.Contracts.DTOs;
using Statistics.Contracts.DTOs.StoredProcedure;

namespace Statistics.Configurations
{
    public class StatisticMapping : Profile
    {
        public StatisticMapping()
        {
            // The namespace prefix selects the TeleStatistic type from Statistics.Presentations
            // explicitly.
            CreateMap<Presentations.TeleStatistic, TeleStatisticDTO>().ReverseMap();
            // TeleStatistic maps both to its transfer object and to DravilorTeleStatistic.
            CreateMap<Presentations.TeleStatistic, Presentations.DravilorTeleStatistic>().ReverseMap();

            CreateMap<CDRCallDurationReport, CDRCallDurationReportDTO>().ReverseMap();
            CreateMap<CDRConcurrentCallReport, CDRConcurrentCallReportDTO>().ReverseMap();
            CreateMap<CDRInboundCallReport, CDRInboundCallReportDTO>().ReverseMap();
            CreateMap<CDRNumberOfCallReport, CDRNumberOfCallReportDTO>().ReverseMap();
            CreateMap<CDRTotalAgentReport, CDRTotalAgentDataReportDTO>().ReverseMap();
            CreateMap<MobileCallReport, CDRMobileCallReportDTO>().ReverseMap();

            CreateMap<QueueCallToCustomer, QueueCallToCustomerDTO>().ReverseMap();
            CreateMap<QueueDailyReport, QueueDailyReportDTO>().ReverseMap();
            CreateMap<QueueHourlyReport, QueueHourlyReportDTO>().ReverseMap();

            // The DTO exposes the agent as Name while the row calls it AgentName, so the forward
            // map copies Name into AgentName. Without this line AgentName would not be filled,
            // because matching by name finds no pair.
            CreateMap<QueueAgentReportDTO, QueueAgentReport>()
                .ForMember(x => x.AgentName, opt => opt.MapFrom(x => x.Name))
                .ReverseMap();

            // This is the same Name to AgentName rename as the agent report, applied here to the
            // per-day rows.
            CreateMap<QueueAgentByDayReportDTO, QueueAgentByDayReport>()
                .ForMember(x => x.AgentName, opt => opt.MapFrom(x => x.Name))
                .ReverseMap();
            // From here on the DTO is written as the source; ReverseMap still makes the row-to-DTO
            // direction available.
            CreateMap<QueueHourBasedPrWeekdayReportDTO, QueueHourBasedPrWeekdayReport>().ReverseMap();
            CreateMap<QueueIncomingCallsReportDTO, QueueIncomingCallsReport>().ReverseMap();
            CreateMap<QueueIncomingNumbersReportDTO, QueueIncomingNumbersReport>().ReverseMap();
            CreateMap<QueueMonthlyReportDTO, QueueMonthlyReport>().ReverseMap();
            CreateMap<QueuePeriodReportDTO, QueuePeriodReport>().ReverseMap();
            CreateMap<QueueUnansweredCallsReportDTO, QueueUnansweredCallsReport>().ReverseMap();
            CreateMap<QueueUnansweredCallsWithoutFilterReportDTO, QueueUnansweredCallsWithoutFilterReport>().ReverseMap();
            CreateMap<QueueWeekdayReportDTO, QueueWeekdayReport>().ReverseMap();
        }
    }
}
